// Stand-in for the maker's logging library Dazzle.Logger, which can't be had: each component's
// tracer writes one line, with its component and level, through System.Diagnostics.Trace.
using System;

namespace Dazzle.Logger
{
    public class Tracer
    {
        public static readonly Tracer DesktopLock = new Tracer(nameof(DesktopLock));
        public static readonly Tracer UI = new Tracer(nameof(UI));

        private readonly string component;

        private Tracer(string component)
        {
            this.component = component;
        }

        public void Trace(string message)
        {
            Write("Trace", message);
        }

        public void Trace(string message, Exception exception)
        {
            Write("Trace", $"{message} {exception}");
        }

        public void Error(string message)
        {
            Write("Error", message);
        }

        private void Write(string level, string message)
        {
            System.Diagnostics.Trace.WriteLine($"{DateTime.Now:O} {component} {level}: {message}");
        }
    }
}
