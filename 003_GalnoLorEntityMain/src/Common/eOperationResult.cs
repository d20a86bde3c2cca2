/*
 * Reports the outcome of an operation: a success flag, a header and message for display, a process
 * name and an arbitrary returned object. Both parameterised constructors call Init first to reset
 * the flag and texts, then fill them from the result type and arguments.
 */
namespace GalnoLor.EntityMain.Common
{
    public class eOperationResult
    {
        private bool _IsSucceeded;
        private string _Header;
        private string _Message;
        private string _ProcessName;
        private object _ReturnData;

        /// <summary>
        /// Runs no Init, so IsSucceeded is false and Header, Message, ProcessName and ReturnData
        /// all stay null.
        /// </summary>
        public eOperationResult()
        {
        }

        public eOperationResult(eOperationResultType OperationResultType, string ProcessName, string Message)
        {
            // Init must run before the switch; called after it, it would overwrite the IsSucceeded
            // value chosen below with false.
            this.Init();
            switch (OperationResultType)
            {
                case eOperationResultType.Succeeded:
                    this.IsSucceeded = true;
                    break;

                case eOperationResultType.Failed:
                    this.IsSucceeded = false;
                    break;

                // Any other result type leaves IsSucceeded at the false set by Init.
                default:
                    break;
            }

            this.ProcessName = ProcessName;
            this.Message = Message;
        }

        /// <summary>
        /// Example: Failed with message "x" gives IsSucceeded false, Header "Hata !", Message "x"
        /// and a null ProcessName, because this overload never sets ProcessName.
        /// </summary>
        public eOperationResult(eOperationResultType OperationResultType, string Message)
        {
            this.Init();
            switch (OperationResultType)
            {
                case eOperationResultType.Succeeded:
                    this.IsSucceeded = true;
                    this.Header = "Bildiri !";
                    break;

                case eOperationResultType.Failed:
                    this.IsSucceeded = false;
                    this.Header = "Hata !";
                    break;

                default:
                    break;
            }

            this.Message = Message;
        }

        #region Propeties
        public bool IsSucceeded
        {
            get { return this._IsSucceeded; }
            set { this._IsSucceeded = value; }
        }
        public string Header
        {
            get { return this._Header; }
            set { this._Header = value; }
        }
        public string Message
        {
            get { return this._Message; }
            set { this._Message = value; }
        }
        public string ProcessName
        {
            get { return this._ProcessName; }
            set { this._ProcessName = value; }
        }
        private void Init()
        {
            this.IsSucceeded = false;
            this.Header = "";
            this.Message = "";
        }
        /// <summary>
        /// No constructor sets ReturnData, so it is null until a caller assigns it.
        /// </summary>
        public object ReturnData
        {
            get { return this._ReturnData; }
            set { this._ReturnData = value; }
        }
        #endregion
    }
}
