using System;
using System.Windows.Forms;

namespace peldeNex.Controls.Utilities
{
    /// <summary>
    /// Grows or shrinks a control's width or height to a target size, one step a timer tick, then
    /// raises FinishWork.
    /// </summary>
    public class AnimationUtil
    {
        public delegate void AnimationFinish();

        public event AnimationFinish FinishWork;

        private readonly Control _control;
        private readonly int _target;
        private readonly int _step;
        private readonly bool _grow;
        private readonly bool _horizontal;
        private readonly Timer _timer = new Timer();

        /// <param name="control">The control that changes size.</param>
        /// <param name="target">The width or height it ends at.</param>
        /// <param name="step">Pixels added or taken away each tick.</param>
        /// <param name="interval">Milliseconds between ticks.</param>
        /// <param name="grow">True grows the control up to the target, false shrinks it down to it.</param>
        /// <param name="horizontal">True changes the width, false the height.</param>
        public AnimationUtil(Control control, int target, int step, int interval, bool grow, bool horizontal)
        {
            _control = control;
            _target = target;
            _step = step;
            _grow = grow;
            _horizontal = horizontal;
            _timer.Interval = interval;
            _timer.Tick += Timer_Tick;
        }

        public void Start()
        {
            _timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            int size = _horizontal ? _control.Width : _control.Height;
            size = _grow ? Math.Min(size + _step, _target) : Math.Max(size - _step, _target);
            if (_horizontal)
                _control.Width = size;
            else
                _control.Height = size;
            if (size != _target)
                return;
            _timer.Stop();
            _timer.Dispose();
            if (FinishWork != null)
                FinishWork();
        }
    }
}
