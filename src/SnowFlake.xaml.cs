using System;
using System.Windows.Controls;

namespace ReflectionIT.Behaviors
{
    public partial class SnowFlake : UserControl
    {
        public SnowFlake()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Seeding with the flake index makes the same index give the same flake each time the set
        /// is rebuilt, so a resize keeps a repeatable pattern.
        /// </summary>
        public SnowFlake(int i, double screenHeight, double screenWidth)
        {
            this.InitializeComponent();

            _screenHeight = screenHeight;
            _screenWidth = screenWidth;

            _random = new Random(i);
            // Fall speed is between 1 and 3 units per tick.
            _snowflakeSpeed = 1 + _random.NextDouble() * 2;
            // _swayStep lies in [-π, 0) and is added to the sway angle each tick, so each flake sways at
            // its own rate.
            _swayStep = -Math.PI + _random.NextDouble() * Math.PI;

            X = _random.Next((int)_screenWidth);
            Y = _random.Next((int)_screenHeight);

            this.SetValue(UserControl.OpacityProperty, _random.NextDouble());

            // Scale lies in [0, 0.25), so a flake draws at most a quarter of its image size.
            double s = _random.NextDouble() / 4;

            this.RenderTransform = new System.Windows.Media.ScaleTransform { ScaleX = s, ScaleY = s };
        }

        private double _swayStep;
        private double _swayAngle;
        private Random _random;
        private double _screenHeight;
        private double _screenWidth;
        private double _snowflakeSpeed;
        private double _x;

        private double _y;

        public void Update()
        {
            // _swayStep is treated as degrees per tick and converted to radians; X then shifts by at most
            // one unit per tick.
            _swayAngle += _swayStep / 180 * Math.PI;
            X -= Math.Sin(_swayAngle);
            Y += _snowflakeSpeed;

            // A flake that drifts past either side edge reappears at a random column at the top.
            if (X >= _screenWidth || X <= 0)
            {
                X = _random.Next((int)_screenWidth);
                Y = 0;
            }

            if (Y >= _screenHeight)
            {
                Y = 0;
            }
        }

        private double X
        {
            get { return _x; }
            set
            {
                _x = value;
                Canvas.SetLeft(this, _x);
            }
        }

        private double Y
        {
            get { return _y; }
            set
            {
                _y = value;
                Canvas.SetTop(this, _y);
            }
        }
    }
}
