/*
 * Runs a hide-and-seek game screen. The constructor hides the bush, tree, rock and the eight
 * numbered bunnies, leaving only the title screen, and sets up a one-second timer. Pressing the
 * button replaces the title screen with the hiding places, begins Storyboard1 and starts the
 * timer. On each tick the storyboard jumps to a random point in its timeline, so the scene changes
 * unpredictably every second. Clicking a bunny calls GameWin, which stops the storyboard and
 * brings back the title screen with a win message and a replay button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace HideNSeek
{
    public partial class MainPage : UserControl
    {


        /// <summary>
        /// Drives the random jumps through Storyboard1; only the button starts it, and its Tick
        /// handler is attached once in the constructor.
        /// </summary>
        DispatcherTimer dispatcherTimer = new DispatcherTimer();


        /// <summary>
        /// A single shared instance is reused on every tick, so the jumps draw from one sequence.
        /// </summary>
        Random random = new Random();

        public MainPage()
        {
            InitializeComponent();

            // The hiding places and bunnies 1 to 8 stay collapsed until play starts, so at first
            // only the title screen shows.
            bush.Visibility = Visibility.Collapsed;
            tree.Visibility = Visibility.Collapsed;
            rock.Visibility = Visibility.Collapsed;

            bunny1.Visibility = Visibility.Collapsed;
            bunny2.Visibility = Visibility.Collapsed;
            bunny3.Visibility = Visibility.Collapsed;
            bunny4.Visibility = Visibility.Collapsed;
            bunny5.Visibility = Visibility.Collapsed;
            bunny6.Visibility = Visibility.Collapsed;
            bunny7.Visibility = Visibility.Collapsed;
            bunny8.Visibility = Visibility.Collapsed;

            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);

            // Set the Interval to 1 second.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            bunny.Visibility = Visibility.Collapsed;
            title.Visibility = Visibility.Collapsed;
            button.Visibility = Visibility.Collapsed;
            wordBalloon.Visibility = Visibility.Collapsed;

            bush.Visibility = Visibility.Visible;
            tree.Visibility = Visibility.Visible;
            rock.Visibility = Visibility.Visible;

            // The storyboard is begun here, so the timer's later Seek calls move an animation that
            // is already running.
            Storyboard1.Begin();

            dispatcherTimer.Start();
        }

        private void bunny_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GameWin();
        }

        private void bunny1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GameWin(); 
        }

        private void bunny2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GameWin();
        }

        private void bunny3_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GameWin();
        }

        private void bunny4_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            GameWin();
        }

        private void bunny5_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GameWin();
        }



        private void bunny6_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GameWin();
        }



        private void bunny7_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GameWin();
        }



        private void bunny8_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GameWin(); 
        }

        public void GameWin()
        {
            // Stopping the storyboard halts the hiding animation as the title screen returns.
            Storyboard1.Stop();

            bunny.Visibility = Visibility.Visible;
            title.Visibility = Visibility.Visible;
            button.Visibility = Visibility.Visible;

            bush.Visibility = Visibility.Collapsed;
            tree.Visibility = Visibility.Collapsed;
            rock.Visibility = Visibility.Collapsed;

            // The title and button are reused, so pressing the button again starts a new round
            // through button_Click.
            title.Text = "YOU WIN!";
            button.Content = "Play again";
        }

        public void dispatcherTimer_Tick(object sender, object e)
        {
            // Next(500) gives a value from 0 to 499, used as whole seconds; for example, 137
            // becomes a TimeSpan of 2 minutes 17 seconds.
            int num = random.Next(500);

            TimeSpan t = new TimeSpan(0, 0, num);

            this.Storyboard1.Seek(t);
        }           
    }
}
