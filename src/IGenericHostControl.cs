/*
 * Describes a Windows Forms user control that a generic host loads. The host fills it from an
 * object array, saves it back through a ref array, validates it and sets its buttons.
 */
using System.Windows.Forms;

namespace RALDATIA
{
    public interface IGenericHostControl
    {
        UserControl GetUserControl();
        void FillForm(object[] data);
        bool SaveData(ref object[] data);
        void ValidateEntries(ValidationArgs e);
        void SetButtons();
    }
}
