// Stand-in for Acr.UserDialogs: the progress dialog. It is open from Progress() until disposed
// and holds the title and the percentage last set; the phone stand-in may show Current.
using System;

namespace Acr.UserDialogs
{
    public interface IProgressDialog : IDisposable
    {
        string Title { get; set; }
        int PercentComplete { get; set; }
    }

    public interface IUserDialogs
    {
        IProgressDialog Progress(string title);
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogs();

        /// <summary>The progress dialog now open, or null.</summary>
        public static IProgressDialog Current { get; private set; }

        public IProgressDialog Progress(string title)
        {
            return Current = new ProgressDialog { Title = title };
        }

        class ProgressDialog : IProgressDialog
        {
            public string Title { get; set; }
            public int PercentComplete { get; set; }

            public void Dispose()
            {
                if (Current == this)
                    Current = null;
            }
        }
    }
}
