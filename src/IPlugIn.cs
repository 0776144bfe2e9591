/*
 * Plug-in contracts built on IParse. The prompt variant also supplies a control, a title, entry
 * validation, and load and save steps.
 */
using System.Windows.Forms;

namespace RALDATIA
{
    public interface IPlugIn : IParse
    {
        void ValidateEntry(EntryFieldPlugIn.ValidateArgs e);
    }

    public interface IPlugInPrompt : IPlugIn, IParse
    {
        Control GetPromptControl();
        string GetTitle();
        bool ValidateEntries();

        void LoadData();
        void SaveData();
    }

}
