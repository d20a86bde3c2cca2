/*
 * Result envelope for an operation. It holds a success flag, a header and message, a process name,
 * returned data, a document number, a record number and an optional warning. The type parameter T
 * appears in no member, because ReturnData is typed object, so callers cast the data they read
 * back. The two typed constructors first call Init to clear the flag and empty Header and Message,
 * then set success from the result type.
 */
namespace GalnoLor.Mobile.Model
{
    public class eOperationResult<T>
    {
        private bool _IsSucceeded;
        private string _Header;
        private string _Message;
        private string _ProcessName;
        private object _ReturnData;
        private string _DocumentNumber;
        private int _LogoRecNo;

        private bool _IsWarning;
        private string _WarningMessage;


        /// <summary>
        /// Starts as a failure with no warning, record number 0 and an empty document number.
        /// Header, Message, ProcessName, ReturnData and WarningMessage stay null.
        /// </summary>
        public eOperationResult()
        {
            LogoRecNo = 0;
            DocumentNumber = "";
            IsWarning = false;
            IsSucceeded = false;

        }
        /// <summary>
        /// Header stays "" here. DocumentNumber is left null, because only the parameterless
        /// constructor sets it.
        /// </summary>
        public eOperationResult(eOperationResultType OperationResultType, string ProcessName, string Message)
        {
            // Init runs first, so Header and Message are "" rather than null before anything below
            // sets them.
            Init();
            switch (OperationResultType)
            {
                case eOperationResultType.Succeeded:
                    IsSucceeded = true;
                    break;
                case eOperationResultType.Failed:
                    IsSucceeded = false;
                    break;
                // Any other result type leaves IsSucceeded false, as set by Init.
                default:
                    break;
            }
            this.ProcessName = ProcessName;
            this.Message = Message;

            this.IsWarning = false;
        }
        /// <summary>
        /// Unlike the three-argument form, this one sets Header: "Bildiri !" on success or "Hata !"
        /// on failure. It leaves ProcessName null.
        /// </summary>
        public eOperationResult(eOperationResultType OperationResultType, string Message)
        {
            Init();
            switch (OperationResultType)
            {
                case eOperationResultType.Succeeded:

                    IsSucceeded = true;
                    Header = "Bildiri !";
                    break;
                case eOperationResultType.Failed:
                    
                    IsSucceeded = false;
                    Header = "Hata !";
                    break;
                default:
                    break;
            }
            this.IsWarning = false;
            this.Message = Message;          
        }
    
        public bool IsSucceeded
        {
            get { return _IsSucceeded; }
            set { _IsSucceeded = value; }
        }
        public string Header
        {
            get { return _Header; }
            set { _Header = value; }
        }
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }
        public string ProcessName
        {
            get { return _ProcessName; }
            set { _ProcessName = value; }
        }
        void Init()
        {
            IsSucceeded = false;
            this.Header = "";
            this.Message = "";
          
        }
        public object ReturnData
        {
            get { return _ReturnData; }
            set { _ReturnData = value; }
        }
        public string DocumentNumber
        {
            get { return _DocumentNumber; }
            set { _DocumentNumber = value; }
        }
        public int LogoRecNo
        {
            get { return _LogoRecNo; }
            set { _LogoRecNo = value; }
        }

        public bool IsWarning
        {
            get { return _IsWarning; }
            set { _IsWarning = value; }
        }
        public string WarningMessage
        {
            get { return _WarningMessage; }
            set { _WarningMessage = value; }
        }

    }


}
