using System.Linq;

namespace Meldevio.Economy.ExportDLL
{
    /// <summary>
    /// contrl field type
    /// </summary>
    public enum ControlFieldType
    {
        /// <summary>
        /// for importing or exporting the hotel setup table
        /// </summary>
        HotelSetup,
        /// <summary>
        /// for importing or exporting user interface type
        /// </summary>
        UserInterface
    }

    /// <summary>
    /// type of export
    /// </summary>
    public enum ExportCreater
    {
        /// <summary>
        /// scheduler
        /// </summary>
        Scheduler,
        /// <summary>
        /// user
        /// </summary>
        User
    }

    /// <summary>
    /// scan type
    /// </summary>
    public enum ScanType
    {
        /// <summary>
        /// none specified
        /// </summary>
        None,
        /// <summary>
        /// deep scan
        /// </summary>
        Deep
    }

    /// <summary>
    /// filter include or exclude
    /// </summary>
    public enum FilterInc_Exc
    {
        /// <summary>
        /// include
        /// </summary>
        Include,
        /// <summary>
        /// exclude
        /// </summary>
        Exclude
    }

    /// <summary>
    /// defines the allowed usage of the function for both the Inserterform and TreeNode influence
    /// </summary>
    public enum FuncUsability
    {
        /// <summary>
        /// completely disabled
        /// </summary>
        None = 0,
        /// <summary>
        /// sql only
        /// </summary>
        SQL = 1,
        /// <summary>
        /// just for fields
        /// </summary>
        Fields = 2,
        /// <summary>
        /// just post field
        /// </summary>
        PostField = 4,
        /// <summary>
        /// just output parameter
        /// </summary>
        Output = 8
    }

    /// <summary>
    /// interface definition argument for interfacing with COM object
    /// </summary>
    public interface IUserInterfaceClass70
    {
        /// <summary>
        /// loads the template object based on template name
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="UserCreated"></param>
        void LoadTemplateObject(string templateName, string UserCreated);
        /// <summary>
        /// saves the template object from the interface system
        /// </summary>
        void SaveTemplateObject();
        /// <summary>
        /// gets the user interface count for the particular selected user interface
        /// </summary>
        /// <returns></returns>
        int GetUserInterfaceCount();
        /// <summary>
        /// gets the user interface values by index
        /// </summary>
        /// <param name="index"></param>
        /// <param name="name"></param>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <param name="userValue"></param>
        /// <param name="defaultValue"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        bool GetUserInterfaceInfo(int index, out string name, out string id, out UserInterfaceItemType type, out string userValue, out string defaultValue, out string group);
        /// <summary>
        /// sets the information about the userinterface item
        /// </summary>
        /// <param name="name"></param>
        /// <param name="userValue"></param>        
        /// <param name="id"></param>
        void SetUserInterfaceInfo(string name, string userValue, string id);

        /// <summary>
        /// gets the user interface node control item count for this particular selected system user interface
        /// </summary>
        /// <returns></returns>
        int GetUserInterfaceNodeControlItemsCount();
        /// <summary>
        /// gets the user interface node control values by index.  Based on the enabled property for child nodes and whether or not they are enabled because
        /// of their parent we will have a set of enabled flags for each of the child nodes.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="name"></param>
        /// <param name="id"></param>
        /// <param name="UserEnabled"></param>
        /// <param name="DefaultEnabled"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        bool GetUserInterfaceNodeControlItemsInfo(int index, out string name, out string id, out string UserEnabled, out string DefaultEnabled, out string group);
        /// <summary>
        /// sets the information about the user interface node control items; enables
        /// or disables the sql sections or checks in the input interface depending
        /// upon these items.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="UserEnabled"></param>        
        /// <param name="id"></param>
        void SetUserInterfaceNodeControlItemsInfo(string name, string UserEnabled, string id);

        /// <summary>
        /// dbl click shortcut
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="UserCreated"></param>
        /// <param name="templateExportNumber"></param>
        void RunExportNow(string templateName, string UserCreated, int templateExportNumber);

        /// <summary>
        /// RunExportPeriod
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="UserCreated"></param>
        /// <param name="templateExportNumber"></param>
        /// <param name="fromDateStr"></param>
        /// <param name="toDateStr"></param>
        void RunExportPeriod(string templateName, string UserCreated, int templateExportNumber, string fromDateStr, string toDateStr);

        /// <summary>
        /// export the schema of the database
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="UserCreated"></param>
        /// <returns></returns>
        string ExportSchema(string templateName, string UserCreated);

        /// <summary>
        /// runs the email test
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="UserCreated"></param>
        /// <returns></returns>
        string EmailTest(string templateName, string UserCreated);

        /// <summary>
        /// GetTemplateDescription
        /// </summary>
        /// <returns></returns>
        string GetTemplateDescription();

        /// <summary>
        /// Count of system templates, used as the upper bound for the index passed to
        /// GetSystemTemplateInfo.
        /// </summary>
        int GetSystemTemplateCount();
        /// <summary>
        /// Returns false when no template exists at the index, leaving templateName unset for the
        /// caller to ignore.
        /// </summary>
        bool GetSystemTemplateInfo(int index, out string templateName);
        /// <summary>
        /// Maps a retired template name to its current one, in the same way retired item ids are
        /// renamed.
        /// </summary>
        string GetTemplateNameIfDepricated(string templateName);
    }


}
