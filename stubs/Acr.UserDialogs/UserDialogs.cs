// Stand-in for Acr.UserDialogs: the progress dialog. With no screen to draw it on, it holds the
// title and the percentage last set until it is disposed (closed).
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

        public IProgressDialog Progress(string title)
        {
            return new ProgressDialog { Title = title };
        }

        class ProgressDialog : IProgressDialog
        {
            public string Title { get; set; }
            public int PercentComplete { get; set; }

            public void Dispose()
            {
            }
        }
    }
}
