namespace SelriRen
{
    public class DragSource
    {
        /// <summary>
        /// The constructor does nothing, and instances hold no state.
        /// </summary>
        public DragSource()
        {
        }
    }

}
