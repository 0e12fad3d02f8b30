/// <summary>
/// Settings model edited by SettingsForm4: which menu-bar and tool-bar items are shown, a number
/// setting, and the folder that the owner moves when it is not fixed. A new model shows every item.
/// </summary>
internal sealed class DueInvoiceSync
{
    private AppContext owner;
    private bool[] menuBarItems = { true, true, true, true, true, true, true, true };
    private bool[] toolBarItems = { true, true, true, true, true, true };
    private int numberSetting;
    private bool folderFixed;
    private string folderPath;

    public DueInvoiceSync(AppContext owner)
    {
        this.owner = owner;
    }

    public AppContext Owner() { return owner; }

    public bool MenuBarItem0() { return menuBarItems[0]; }
    public void MenuBarItem0(bool value) { menuBarItems[0] = value; }
    public bool MenuBarItem1() { return menuBarItems[1]; }
    public void MenuBarItem1(bool value) { menuBarItems[1] = value; }
    public bool MenuBarItem2() { return menuBarItems[2]; }
    public void MenuBarItem2(bool value) { menuBarItems[2] = value; }
    public bool MenuBarItem3() { return menuBarItems[3]; }
    public void MenuBarItem3(bool value) { menuBarItems[3] = value; }
    public bool MenuBarItem4() { return menuBarItems[4]; }
    public void MenuBarItem4(bool value) { menuBarItems[4] = value; }
    public bool MenuBarItem5() { return menuBarItems[5]; }
    public void MenuBarItem5(bool value) { menuBarItems[5] = value; }
    public bool MenuBarItem6() { return menuBarItems[6]; }
    public void MenuBarItem6(bool value) { menuBarItems[6] = value; }
    public bool MenuBarItem7() { return menuBarItems[7]; }
    public void MenuBarItem7(bool value) { menuBarItems[7] = value; }

    public bool ToolBarItem0() { return toolBarItems[0]; }
    public void ToolBarItem0(bool value) { toolBarItems[0] = value; }
    public bool ToolBarItem1() { return toolBarItems[1]; }
    public void ToolBarItem1(bool value) { toolBarItems[1] = value; }
    public bool ToolBarItem2() { return toolBarItems[2]; }
    public void ToolBarItem2(bool value) { toolBarItems[2] = value; }
    public bool ToolBarItem3() { return toolBarItems[3]; }
    public void ToolBarItem3(bool value) { toolBarItems[3] = value; }
    public bool ToolBarItem4() { return toolBarItems[4]; }
    public void ToolBarItem4(bool value) { toolBarItems[4] = value; }
    public bool ToolBarItem5() { return toolBarItems[5]; }
    public void ToolBarItem5(bool value) { toolBarItems[5] = value; }

    public int NumberSetting() { return numberSetting; }
    public void NumberSetting(int value) { numberSetting = value; }

    public bool FolderFixed() { return folderFixed; }
    public void FolderFixed(bool value) { folderFixed = value; }

    public string FolderPath() { return folderPath; }
    public void FolderPath(string value) { folderPath = value; }
}
