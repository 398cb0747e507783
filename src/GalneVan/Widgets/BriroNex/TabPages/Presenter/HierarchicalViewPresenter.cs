/*
 * Turns a Mail object into its folder path string, and an Attachment or any other object into an
 * empty string.
 */
namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    class HierarchicalViewPresenter : ViewPresenter
    {
        private string CLASS_NAME;

        #region Constructor

        /// <summary>
        /// CLASS_NAME starts as a literal so LogError still has a name if reading the runtime type
        /// fails; it then becomes the runtime type's name, which for a subclass is the subclass
        /// name.
        /// </summary>
        public HierarchicalViewPresenter()
        {
            CLASS_NAME = "HierarchicalViewPresenter";

            try
            {
                CLASS_NAME = System.Convert.ToString(this.GetType().Name);
            }
            catch (System.Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", ex);
            }
        }

        #endregion Constructor

        #region public Core Functions

        internal override object InitViewDetails(object p_objectToView)
        {
            string p_objectContent = string.Empty;

            TORTEZA.SysMessagingItems.Mail objMail = null;
            TORTEZA.SysMessagingItems.Attachment objAttachment = null;

            try
            {
                // Types are compared exactly, so a subclass of Mail or Attachment falls through
                // and gives an empty string; a null argument makes GetType throw, which is logged,
                // and the empty string is returned.
                if (p_objectToView.GetType() == typeof(TORTEZA.SysMessagingItems.Attachment))
                {
                    objAttachment = (TORTEZA.SysMessagingItems.Attachment)p_objectToView;
                }
                else if (p_objectToView.GetType() == typeof(TORTEZA.SysMessagingItems.Mail))
                {
                    objMail = (TORTEZA.SysMessagingItems.Mail)p_objectToView;

                    if (!string.IsNullOrEmpty(objMail.m_strFolderPath))
                    {
                        p_objectContent = objMail.m_strFolderPath;
                    }
                    else
                    {
                        p_objectContent = string.Empty;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "InitViewDetails", ex);
            }

            return p_objectContent;
        }

        #endregion
    }
}
