/*
 * A linked-list entry with a display name and a title flag; because LNext is settable, the list
 * can be relinked.
 */
namespace RALDATIA
{
    public interface IListItem
    {
        string LName { get; }
        bool LTitle { get; }

        IListItem LNext { get; set; }
    }
}
