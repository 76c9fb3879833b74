// Stands in for Silverlight's storyboards: object key-frame animations of named elements' properties.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace System.Windows.Media.Animation
{
    public readonly record struct KeyTime(TimeSpan TimeSpan)
    {
        public static KeyTime FromTimeSpan(TimeSpan timeSpan) => new(timeSpan);
    }

    public class DiscreteObjectKeyFrame
    {
        public KeyTime KeyTime { get; set; }
        public object Value { get; set; }
    }

    public abstract class Timeline
    {
        internal string targetName;
        internal PropertyPath targetProperty;
    }

    public sealed class ObjectAnimationUsingKeyFrames : Timeline
    {
        public List<DiscreteObjectKeyFrame> KeyFrames { get; } = new();

        internal DiscreteObjectKeyFrame FrameAt(TimeSpan time) =>
            KeyFrames.Where(f => f.KeyTime.TimeSpan <= time).MaxBy(f => f.KeyTime.TimeSpan);

        internal object Get(FrameworkElement scope) => Property(scope, out var target).GetValue(target);

        internal void Set(FrameworkElement scope, object value)
        {
            var property = Property(scope, out var target);
            property.SetValue(target, value is string text ? Xaml.Convert(text, property.PropertyType) : value);
        }

        PropertyInfo Property(FrameworkElement scope, out object target)
        {
            target = scope.FindName(targetName);
            return target.GetType().GetProperty(targetProperty.Path);
        }
    }

    public sealed class Storyboard : Timeline
    {
        internal FrameworkElement scope;
        List<(ObjectAnimationUsingKeyFrames Animation, object Own)> running;
        public List<Timeline> Children { get; } = new();

        public static void SetTargetName(Timeline element, string name) => element.targetName = name;
        public static void SetTargetProperty(Timeline element, PropertyPath path) => element.targetProperty = path;

        /// <summary>
        /// Unlike a Silverlight storyboard, which plays on by itself once begun, this one only
        /// applies the frames due at time zero and then moves only when Seek is called.
        /// </summary>
        public void Begin()
        {
            Stop();
            running = Children.Cast<ObjectAnimationUsingKeyFrames>().Select(a => (a, a.Get(scope))).ToList();
            Seek(TimeSpan.Zero);
        }

        public void Seek(TimeSpan offset)
        {
            foreach (var (animation, own) in running ?? new())
            {
                var frame = animation.FrameAt(offset);
                animation.Set(scope, frame != null ? frame.Value : own);
            }
        }

        public void Stop()
        {
            foreach (var (animation, own) in running ?? new()) animation.Set(scope, own);
            running = null;
        }
    }
}
