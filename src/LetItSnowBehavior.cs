/*
 * Fills an attached Canvas with NumberOfFlakes SnowFlake controls and animates them from a
 * DispatcherTimer that calls each flake's Update every 10 ms. The flakes are rebuilt whenever the
 * canvas size or the flake count changes, so their positions use the current canvas dimensions.
 * The Start and Stop commands only switch the shared timer on and off. Detaching stops the timer,
 * unhooks the size handler and empties the canvas.
 */
using Microsoft.Expression.Interactivity.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Threading;

namespace ReflectionIT.Behaviors
{
    public class LetItSnowBehavior : Behavior<Canvas>
    {
        private readonly DispatcherTimer _gameLoop = new DispatcherTimer();

        public LetItSnowBehavior()
        {
            this.Start = new ActionCommand(OnStart);
            this.Stop = new ActionCommand(OnStop);

            _gameLoop.Interval = new TimeSpan(0, 0, 0, 0, 10);
            _gameLoop.Tick += new EventHandler(gameLoop_Tick);
            // The timer starts before the behavior is attached, so the tick handler also runs
            // while there is no canvas; it then does nothing.
            _gameLoop.Start();
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            // Before attachment GenerateSnowFlakes returns early, so flakes appear only once this
            // event fires or NumberOfFlakes changes.
            this.AssociatedObject.SizeChanged += new SizeChangedEventHandler(AssociatedObject_SizeChanged);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            _gameLoop.Stop();
            this.AssociatedObject.SizeChanged -= new SizeChangedEventHandler(AssociatedObject_SizeChanged);
            // Clearing keeps the canvas free of SnowFlake controls once the behavior is gone.
            this.AssociatedObject.Children.Clear();
        }

        private void GenerateSnowFlakes()
        {
            if (this.AssociatedObject == null)
            {
                return;
            }

            // The timer is paused while the children are replaced and restarted only if it was
            // running, so a stopped animation stays stopped.
            var running = _gameLoop.IsEnabled;
            _gameLoop.Stop();

            this.AssociatedObject.Children.Clear();

            for (int i = 0; i < this.NumberOfFlakes; i++)
            {
                // The index seeds each flake's Random, so flake i gets the same speed, sway,
                // opacity and scale on every rebuild.
                SnowFlake snowFlake = new SnowFlake(i, this.AssociatedObject.ActualHeight, this.AssociatedObject.ActualWidth);
                this.AssociatedObject.Children.Add(snowFlake);
            }

            if (running)
            {
                _gameLoop.Start();
            }
        }

        private void AssociatedObject_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            GenerateSnowFlakes();
        }

        private void gameLoop_Tick(object sender, EventArgs e)
        {
            if (this.AssociatedObject == null)
            {
                return;
            }

            foreach (var c in this.AssociatedObject.Children)
            {
                // Every child is cast to SnowFlake, so the canvas must hold only the controls
                // GenerateSnowFlakes added.
                SnowFlake snowflake = (SnowFlake)c;
                snowflake.Update();
            }
        }

        #region Start

        public ICommand Start { get; private set; }

        private void OnStart()
        {
            _gameLoop.Start();
        }

        #endregion Start

        #region Stop

        public ICommand Stop { get; private set; }

        private void OnStop()
        {
            _gameLoop.Stop();
        }

        #endregion Stop

        #region NumberOfFlakes

        public int NumberOfFlakes
        {
            get { return (int)GetValue(NumberOfFlakesProperty); }
            set { SetValue(NumberOfFlakesProperty, value); }
        }

        /// <summary>
        /// The default is 200 flakes; the callback runs only when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty NumberOfFlakesProperty =
            DependencyProperty.Register("NumberOfFlakes",
                                        typeof(int),
                                        typeof(LetItSnowBehavior),
                                        new PropertyMetadata(200, OnNumberOfFlakesPropertyChanged));

        private static void OnNumberOfFlakesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LetItSnowBehavior thisInstance = d as LetItSnowBehavior;

            if (thisInstance != null)
            {
                thisInstance.GenerateSnowFlakes();
            }
        }

        #endregion NumberOfFlakes
    }
}
