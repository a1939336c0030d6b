namespace AlteLor.Modules.RalbeVik
{


    /// <summary>
    /// Rotator class.
    /// </summary>
    /// <remarks>
    /// </remarks>
    public partial class Rotator
    {

        /// <summary>
        /// RotatorPlaceHolder control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.PlaceHolder RotatorPlaceHolder;
        
        /// <summary>
        /// MessagePlaceHolder control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.PlaceHolder MessagePlaceHolder;
    }
}
