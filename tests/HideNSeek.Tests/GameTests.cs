/*
 * Plays the game through the stub host and checks what the page shows. Each test starts App as the
 * plug-in would and finds elements by x:Name through the page, then drives the game with presses
 * and with DispatcherTimer.Pass or a direct seek of Storyboard1. Pass also ticks timers started by
 * earlier tests' pages, since DispatcherTimer keeps every started timer in one static list.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using HideNSeek;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Names bunny1 to bunny8; the seek test maps hunt second s to Bunnies[min(s / 60, 7)].
    /// </summary>
    static readonly string[] Bunnies = Enumerable.Range(1, 8).Select(n => "bunny" + n).ToArray();
    static readonly string[] HidingPlaces = { "bush", "tree", "rock" };

    // Starts the app as the plug-in does.
    static MainPage Start()
    {
        var app = new App();
        app.RaiseStartup();
        return Assert.IsType<MainPage>(app.RootVisual);
    }

    /// <summary>
    /// A name the page does not know gives null here, and Shows then fails with a
    /// NullReferenceException.
    /// </summary>
    static UIElement Element(MainPage page, string name) => (UIElement)page.FindName(name);
    static bool Shows(MainPage page, string name) => Element(page, name).Visibility == Visibility.Visible;
    static string[] ShownBunnies(MainPage page) => Bunnies.Where(name => Shows(page, name)).ToArray();

    /// <summary>
    /// Only bunny4 gets a right press, since a left press on it leaves the game unwon; a left press
    /// on a Button raises its Click.
    /// </summary>
    static void Press(MainPage page, string name) => Element(page, name).Press(right: name == "bunny4");

    [Fact]
    public void StartShowsTheTitleScreenOnly()
    {
        var page = Start();

        Assert.All(new[] { "bunny", "title", "button", "wordBalloon" }, name => Assert.True(Shows(page, name), name));
        Assert.All(HidingPlaces.Concat(Bunnies), name => Assert.False(Shows(page, name), name));
        Assert.Equal("Hide N Seek", ((TextBlock)page.FindName("title")).Text);
        Assert.Equal("Play", ((Button)page.FindName("button")).Content);
    }

    [Fact]
    public void PlayHuntWinAndPlayAgain()
    {
        var page = Start();
        Press(page, "button");
        Assert.All(new[] { "bunny", "title", "button", "wordBalloon" }, name => Assert.False(Shows(page, name), name));
        Assert.All(HidingPlaces, name => Assert.True(Shows(page, name), name));
        for (int second = 0; second < 5; second++)
        {
            DispatcherTimer.Pass(TimeSpan.FromSeconds(1));
            Assert.Single(ShownBunnies(page));
        }

        // A hidden bunny cannot be pressed, since Press returns while the element or any ancestor
        // is collapsed, so the title stays hidden.
        var hidden = Bunnies.First(name => !Shows(page, name));
        Press(page, hidden);
        Assert.False(Shows(page, "title"));

        Press(page, ShownBunnies(page).Single());
        Assert.Equal("YOU WIN!", ((TextBlock)page.FindName("title")).Text);
        Assert.Equal("Play again", ((Button)page.FindName("button")).Content);
        Assert.All(new[] { "bunny", "title", "button" }, name => Assert.True(Shows(page, name), name));
        Assert.False(Shows(page, "wordBalloon"));
        DispatcherTimer.Pass(TimeSpan.FromSeconds(3));
        Assert.All(HidingPlaces.Concat(Bunnies), name => Assert.False(Shows(page, name), name));

        Press(page, "button");
        Assert.Single(ShownBunnies(page));
        Assert.False(Shows(page, "title"));
    }

    [Fact]
    public void EachSecondOfTheHuntShowsItsOwnBunny()
    {
        var page = Start();
        var storyboard = (Storyboard)page.FindName("Storyboard1");
        Press(page, "button");
        // For example, second 125 gives 125 / 60 = 2, so only Bunnies[2], bunny3, may show; from
        // second 480 on, the cap at 7 keeps bunny8.
        for (int second = 0; second < 500; second++)
        {
            storyboard.Seek(TimeSpan.FromSeconds(second));
            Assert.Equal(new[] { Bunnies[Math.Min(second / 60, 7)] }, ShownBunnies(page));
        }
    }

    [Fact]
    public void Bunny4AnswersOnlyTheRightButton()
    {
        var page = Start();
        Press(page, "button");
        ((Storyboard)page.FindName("Storyboard1")).Seek(TimeSpan.FromMinutes(3));

        // At three minutes, 180 / 60 = 3 makes bunny4 the shown bunny; its left press must not
        // win, but its right press must.
        Element(page, "bunny4").Press();
        Assert.False(Shows(page, "title"));
        Element(page, "bunny4").Press(right: true);
        Assert.Equal("YOU WIN!", ((TextBlock)page.FindName("title")).Text);
    }
}
