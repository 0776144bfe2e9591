/*
 * Typed record handling for an edit control: create, get an integer id, load by id, validate, save
 * and delete, each call given the host's GenericEditArgs.
 */
namespace RALDATIA
{
    public interface IGenericSaveCtl<T> : IGenericSaveCtl, IGenericEditCtl<T>
    {
        T NewRecord(GenericEditArgs host);
        int GetId(GenericEditArgs host, T rec);
        T LoadRecord(GenericEditArgs host, int id);
        void SaveRecord(GenericEditArgs host, T rec);
        void ValidateRecord(GenericEditArgs host, T rec, ValidationArgs va);
        void DeleteRecord(GenericEditArgs host, T rec);
    }
}
