/*
 * Passes the object given to InitViewDetails straight back to the caller, with no processing.
 */
namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    class GpsLocationPresenter : ViewPresenter
    {


        #region public Core Functions

        internal override object InitViewDetails(object p_objectToView)
        {

            return p_objectToView;
        }

        #endregion
    }
}
