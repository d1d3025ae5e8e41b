/*
 * Fires a one-shot callback after a delay in milliseconds and renders nothing itself. The Elapsed
 * handler is attached on the first render, and the timer starts then if AutoStart is set. Each
 * Elapsed event runs OnElapsed on the renderer's context through InvokeAsync and then marks the
 * timer stopped. Start restarts any pending countdown, and after disposal Start and Stop return
 * without doing anything.
 */
using Microsoft.AspNetCore.Components;

namespace LanriNor.Mobile.Client.Components
{
    public class SystemTimer : ComponentBase, IDisposable
    {
        private readonly System.Timers.Timer _timer = new();
        private bool _isRunning = false;
        private bool _disposedValue;

        [Parameter]
        public bool AutoStart { get; set; }

        [Parameter]
        public int Delay { get; set; }

        [Parameter, EditorRequired]
        public EventCallback OnElapsed { get; set; }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
        }

        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // Makes the timer fire once per Start instead of repeating.
                _timer.AutoReset = false;
                _timer.Elapsed += async (sender, e) => await InvokeAsync(async () =>
                {
                    if (OnElapsed.HasDelegate)
                    {
                        await OnElapsed.InvokeAsync();
                    }

                    Stop();
                });

                if (AutoStart)
                {
                    Start();
                }
            }

            base.OnAfterRender(firstRender);
        }

        public void Start() => Start(Delay);

        public void Start(int delay)
        {
            if (_disposedValue)
            {
                return;
            }

            // Stopping first resets any pending countdown, so Start(500) followed by Start(200)
            // fires once, 200 ms after the second call.
            Stop();

            // System.Timers.Timer throws if the interval is zero or less, so the delay must be
            // positive.
            _timer.Interval = delay;
            _timer.Start();
            _isRunning = true;
        }

        public void Stop()
        {
            if (_disposedValue)
            {
                return;
            }

            if (_isRunning)
            {
                _timer.Stop();
                _isRunning = false;
            }
        }

        public bool IsRunning()
        {
            return _isRunning;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    Stop();
                    _timer.Dispose();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
