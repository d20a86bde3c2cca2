// Stand-in for the grid's outside library (DevExpress.Utils.Localization), written from its callers in 001.
using System.Globalization;
using System.Resources;

namespace DevExpress.Utils.Localization {
    // A source of the user-visible strings of one string-id enum; Active is the one in use.
    public abstract class XtraLocalizer<T> where T : struct {
        public static XtraLocalizer<T> Active { get; set; }
        public abstract string GetLocalizedString(T id);
    }
    // Reads each string from a resource (named after the id) in the current UI culture. When the
    // resource or the string is missing, the embedded localizer (the built-in English strings) answers.
    public abstract class XtraResXLocalizer<T> : XtraLocalizer<T> where T : struct {
        readonly XtraLocalizer<T> embeddedLocalizer;
        ResourceManager manager;
        bool resourceMissing;
        protected XtraResXLocalizer(XtraLocalizer<T> embeddedLocalizer) {
            this.embeddedLocalizer = embeddedLocalizer;
        }
        protected abstract ResourceManager CreateResourceManagerCore();
        public override string GetLocalizedString(T id) {
            string result = null;
            if(!resourceMissing) {
                try {
                    if(manager == null)
                        manager = CreateResourceManagerCore();
                    result = manager.GetString(id.ToString(), CultureInfo.CurrentUICulture);
                }
                catch(MissingManifestResourceException) {
                    resourceMissing = true;
                }
            }
            return result ?? embeddedLocalizer?.GetLocalizedString(id) ?? id.ToString();
        }
    }
}
