/*
 * Carries a progress value and a status text to handlers of a progress event, both set by the
 * constructor.
 */
using System;

namespace POSDec.Common
{
    public class ProgressEventArgs : EventArgs
    {
        public int Progress;
        public string Status = string.Empty;

        public ProgressEventArgs(int progress, string status)
        {
            this.Progress = progress;
            this.Status = status;
        }
    }
}
