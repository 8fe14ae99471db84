/*
 * Builds a WPF window with a snow behavior on a canvas and a row of buttons bound to the
 * behavior's Start and Stop commands, then runs it until the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ReflectionIT.Behaviors;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// WPF requires the UI thread to be single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // The canvas holds nothing but the flakes: the behavior's tick casts every child to SnowFlake.
            var canvas = new Canvas { Background = Brushes.MidnightBlue };
            var snow = new LetItSnowBehavior { NumberOfFlakes = 100 };
            // Attach stores the canvas as the behavior's associated object, then calls OnAttached.
            snow.Attach(canvas);

            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(new Button { Content = "Start", Command = snow.Start });
            buttons.Children.Add(new Button { Content = "Stop", Command = snow.Stop });

            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Top);
            root.Children.Add(buttons);
            // The canvas is the DockPanel's last child, so it fills the space left below the
            // docked buttons.
            root.Children.Add(canvas);

            new Application().Run(new Window { Title = "Let it snow", Width = 800, Height = 600, Content = root });
        }
    }
}
