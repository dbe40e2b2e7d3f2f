/*
 * Main window of a spreadsheet viewer: it reads an optional file path or start-directory switch
 * from the command line, restores the saved window placement, and on load opens the file into a
 * docked spreadsheet control that replaces a clickable welcome label. OpenDocument is the one load
 * path used by startup, the Open menu and the label; it prompts for a password when needed,
 * applies configured column widths and swaps the new workbook into the control. _fileName holds
 * the shown file and feeds _UpdateTitle, which also reflects white-label or license state. Size
 * and location handlers keep AppSettings.Config current, and it is saved when the form closes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Bytescout.Spreadsheet;

using XLSViewer.Properties;

internal class MainForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Created on the first successful open and reused afterwards; only its Spreadsheet is replaced
    /// on later opens.
    /// </summary>
    private SpreadsheetControl _spreadsheetControl;
    /// <summary>
    /// Between the constructor and OnLoad this holds the command-line path; after that it is set
    /// only once a file has actually loaded.
    /// </summary>
    private string _fileName;
    /// <summary>
    /// Start folder for the custom open dialog; stays null unless the switch below is given, and
    /// trailing slashes are trimmed, so "C:\docs\" becomes "C:\docs".
    /// </summary>
    private string fromDir;
    private System.ComponentModel.IContainer components;
    private Label _lblWelcome;
    private MenuStrip menuStrip;
    private ToolStripMenuItem fileMenuItem;
    private ToolStripMenuItem openMenuItem;
    private ToolStripMenuItem exitMenuItem;
    private ToolStripMenuItem helpMenuItem;
    private ToolStripMenuItem supportMenuItem;
    private ToolStripMenuItem aboutMenuItem;
    private OpenFileDialog openFileDlg;
    private ToolStripSeparator menuItemSeparator;
    private ToolStripButton btnDevelopProgram;
    private ToolStripButton btnFreeOfficeComponents;
    private ToolStripButton btnDevelopersWebsite;
    private ToolStripMenuItem registerMenuItem;

    public MainForm(string[] args)
    {
        if (args.Length > 0)
        {
            // A single argument is taken as a file path and kept only if the file exists; with two
            // or more arguments no file is opened at all.
            if (args.Length == 1)
            {
                if (File.Exists(args[0]))
                    _fileName = args[0];
            }
            else
            {
                for (int i = 0; i < args.Length; i++)
                {
                    // The switch is matched case-insensitively and takes the next argument as its
                    // value; the i + 1 check stops a trailing switch from reading past the array.
                    if ((args[i].ToLower() == "/f-dirbehind") && (i + 1 < args.Length))
                        fromDir = args[i + 1].TrimEnd('\\', '/');
                }
            }
        }

        // set window bounds (read before InitializeComponent, whose layout changes them)
        Rectangle bounds = AppSettings.Config.WindowPlacement;
        bool isMaximized = AppSettings.Config.IsMaximized;

        InitializeComponent();

        // The saved bounds are rejected when empty or not wholly inside the working area, for
        // example a Left of -50 or a Bottom below the taskbar, so the window cannot reopen off
        // screen; otherwise they are applied, which works because InitializeComponent sets
        // StartPosition to Manual.
        if (bounds == Rectangle.Empty ||
            bounds.Left < 0 ||
            bounds.Top < 0 ||
            bounds.Right > SystemInformation.WorkingArea.Right ||
            bounds.Bottom > SystemInformation.WorkingArea.Bottom)
        {
            this.StartPosition = FormStartPosition.CenterScreen;
        }
        else
        {
            this.Bounds = bounds;
        }

        // Maximizing after Bounds are set means restoring the window returns it to the saved
        // normal size and place.
        if (isMaximized)
            this.WindowState = FormWindowState.Maximized;

        // With white labeling, the three toolbar link buttons and the support menu item are
        // hidden; otherwise they keep their designer visibility.
        if ((AppSettings.WhiteLabeling != null) && AppSettings.WhiteLabeling.HideToolbarAdvertisingButtons)
        {
            btnDevelopersWebsite.Visible = false;
            btnFreeOfficeComponents.Visible = false;
            btnDevelopProgram.Visible = false;
            supportMenuItem.Visible = false;
        }
    }

    protected override void OnLoad(EventArgs e)
    {
        // the file from the command line is named in the title once it opens
        string fileName = _fileName;
        // Cleared so the first title shows no file name; OpenDocument sets it again only if
        // loading succeeds, so a failed command-line file never appears in the title.
        _fileName = null;
        _UpdateTitle();

        // These custom startup options are applied after the constructor's saved-state handling,
        // so MaximizeOnStartup wins over a stored normal state.
        if (AppSettings.Custom != null)
        {
            if (AppSettings.Custom.MaximizeOnStartup)
                this.WindowState = FormWindowState.Maximized;

            if (AppSettings.Custom.TopmostWindow)
                this.TopMost = true;
        }

        // open document
        if (fileName != null)
            OpenDocument(fileName);

        base.OnLoad(e);
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        // save configuration
        AppSettings.Config.Save();

        base.OnClosing(e);
    }

    /// <summary>
    /// Builds "name - " followed by the application part, for example "report.xlsx - Viewer" when
    /// the white-label title is "Viewer"; without white labeling the application part is product
    /// name, assembly version and license state.
    /// </summary>
    void _UpdateTitle()
    {
        string text = string.Empty;

        if (!string.IsNullOrEmpty(_fileName))
        {
            text = Path.GetFileName(_fileName) + " - ";
        }

        if (AppSettings.WhiteLabeling != null)
        {
            text += AppSettings.WhiteLabeling.ApplicationTitle;
        }
        else
        {
            string registration = "evaluation version";
            // Both license values must be non-empty to count as registered; the purchase menu item
            // is then hidden.
            if (!string.IsNullOrEmpty(AppSettings.Config.LicenseName) &&
                !string.IsNullOrEmpty(AppSettings.Config.LicenseKey))
            {
                registration = "registered for " + AppSettings.Config.LicenseName;
                registerMenuItem.Visible = false;
            }

            Assembly app = Assembly.GetExecutingAssembly();
            text += string.Format("{0} {1:0.0} ({2})",
                this.ProductName,
                app.GetName().Version,
                registration);
        }

        this.Text = text;
    }

    /// <summary>
    /// Loads into a fresh Spreadsheet first, so a failed or cancelled load disposes only that new
    /// object and leaves the currently shown workbook, title and control untouched.
    /// </summary>
    private void OpenDocument(string fileName)
    {
        Spreadsheet spreadsheet = new Spreadsheet();
        spreadsheet.RegistrationName = "YOUR_REGISTRATION_NAME";
        spreadsheet.RegistrationKey = "YOUR_REGISTRATION_KEY";

        try
        {
            spreadsheet.LoadFromFile(fileName);
        }
        catch (SpreadsheetProtectionPasswordRequired)
        {
            // request user to enter a password
            using (PasswordDialog frmPassword = new PasswordDialog())
            {
                if (frmPassword.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        // The password is asked for once; if this second load also fails, its
                        // message is shown and the open is abandoned.
                        spreadsheet.LoadFromFile(fileName, CacheType.Memory, "ignoredpass", Encoding.Default, frmPassword.Password);
                    }
                    catch (Exception ex)
                    {
                        spreadsheet.Dispose();
                        MessageBox.Show(ex.Message, this.ProductName);
                        return;
                    }
                }
                else
                {
                    spreadsheet.Dispose();
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            spreadsheet.Dispose();
            MessageBox.Show(ex.Message, this.ProductName);
            return;
        }

        this._fileName = fileName;
        _UpdateTitle();

        // setup widths
        if ((AppSettings.Custom != null) && !string.IsNullOrEmpty(AppSettings.Custom.ColumnWidths))
        {
            // Entries are matched to columns by position, and entries that do not parse keep their
            // slot but change nothing. For "80, ,x,150": column 0 gets 80, columns 1 and 2 are
            // left as loaded, column 3 gets 150, and the loop below gives 150 to every later
            // column up to NotEmptyColumnMax; if nothing parses, those later columns get 120. Only
            // the first worksheet is touched.
            string[] sWidths = AppSettings.Custom.ColumnWidths.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            Worksheet worksheet = spreadsheet.Worksheets[0];

            int iLastWidth = 120;
            for (int col = 0; col < sWidths.Length; col++)
            {
                int iWidth;
                if (int.TryParse(sWidths[col].Trim(), out iWidth))
                {
                    iLastWidth = iWidth;
                    worksheet.Columns[col].Width = (uint)iLastWidth;
                }
            }

            for (int col = sWidths.Length; col <= worksheet.NotEmptyColumnMax; col++)
            {
                worksheet.Columns[col].Width = (uint)iLastWidth;
            }
        }

        _lblWelcome.Visible = false;

        // The control is added and brought in front of the docked welcome label, which is also
        // hidden, so it fills the client area below the menu.
        if (_spreadsheetControl == null)
        {
            _spreadsheetControl = new SpreadsheetControl();
            _spreadsheetControl.Dock = DockStyle.Fill;
            this.Controls.Add(_spreadsheetControl);
            _spreadsheetControl.BringToFront();
            _spreadsheetControl.Focus();
        }

        Cursor = Cursors.WaitCursor;
        try
        {
            // The old workbook is disposed only after the control has been switched to the new
            // one, so the control never holds a disposed spreadsheet.
            Spreadsheet oldSpreadsheet = _spreadsheetControl.Spreadsheet;

            _spreadsheetControl.Spreadsheet = spreadsheet;

            if (oldSpreadsheet != null)
                oldSpreadsheet.Dispose();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.ToString());
        }
        finally
        {
            Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void openMenuItem_Click(object sender, EventArgs e)
    {
        // The custom dialog is used only under white labeling and is the only one given fromDir;
        // the standard dialog ignores that folder.
        if (AppSettings.WhiteLabeling != null)
        {
            if (AppSettings.WhiteLabeling.CustomOpenFileDialog)
            {
                using (CustomOpenFileDialog customOpenFileDlg = new CustomOpenFileDialog())
                {
                    customOpenFileDlg.StartDirectory = fromDir;

                    if (customOpenFileDlg.ShowDialog() == DialogResult.OK)
                    {
                        this.OpenDocument(customOpenFileDlg.FileName);
                    }
                }
            }
            else
            {
                if (openFileDlg.ShowDialog() == DialogResult.OK)
                {
                    this.OpenDocument(openFileDlg.FileName);
                }
            }

            return;
        }

        if (openFileDlg.ShowDialog() == DialogResult.OK)
        {
            this.OpenDocument(openFileDlg.FileName);
        }
    }

    private void registerMenuItem_Click(object sender, EventArgs e)
    {
        // The stored name and key are filled in only when both are present, the same test
        // _UpdateTitle uses.
        using (LicenseDialog frm = new LicenseDialog())
        {
            if (!string.IsNullOrEmpty(AppSettings.Config.LicenseName) &&
                !string.IsNullOrEmpty(AppSettings.Config.LicenseKey))
            {
                frm.LicenseName = AppSettings.Config.LicenseName;
                frm.RegistrationKey = AppSettings.Config.LicenseKey;
            }

            if (frm.ShowDialog() == DialogResult.OK)
            {
                string newName = frm.LicenseName.Trim();
                // The key is upper-cased before matching, so a 23-character key of letters, digits
                // and dashes passes the first pattern. A key that fails both checks clears the
                // name as well, and the title returns to the evaluation text.
                string newKey = frm.RegistrationKey.ToUpper().Trim();

                string regularPattern = @"^[A-Z0-9-]+$";
                string standardPattern = @"^[a-z0-9]+-[a-z0-9]+-[a-z0-9]+-[a-z0-9]+-[a-z0-9]+$";

                Match regularMatch = Regex.Match(newKey, regularPattern);
                Match standardMatch = Regex.Match(newKey, standardPattern);

                if ((regularMatch.Success && newKey.Length == 23) ||
                    (standardMatch.Success && newKey.Length == 33))
                {
                    AppSettings.Config.LicenseName = newName;
                    AppSettings.Config.LicenseKey = newKey;
                }
                else
                {
                    AppSettings.Config.LicenseName = string.Empty;
                    AppSettings.Config.LicenseKey = string.Empty;
                }

                _UpdateTitle();
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
                components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the menu and welcome label; the label's Click is wired to the same handler as Open,
    /// and the size and location handlers are attached last.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        this._lblWelcome = new System.Windows.Forms.Label();
        this.menuStrip = new System.Windows.Forms.MenuStrip();
        this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.supportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.btnDevelopProgram = new System.Windows.Forms.ToolStripButton();
        this.btnFreeOfficeComponents = new System.Windows.Forms.ToolStripButton();
        this.btnDevelopersWebsite = new System.Windows.Forms.ToolStripButton();
        this.registerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
        this.menuStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // _lblWelcome
        // 
        this._lblWelcome.BackColor = System.Drawing.SystemColors.Window;
        this._lblWelcome.Dock = System.Windows.Forms.DockStyle.Fill;
        this._lblWelcome.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this._lblWelcome.ForeColor = System.Drawing.SystemColors.AppWorkspace;
        this._lblWelcome.Location = new System.Drawing.Point(0, 36);
        this._lblWelcome.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this._lblWelcome.Name = "_lblWelcome";
        this._lblWelcome.Size = new System.Drawing.Size(1104, 773);
        this._lblWelcome.TabIndex = 5;
        this._lblWelcome.Text = "Click here to open file";
        this._lblWelcome.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this._lblWelcome.Click += new System.EventHandler(this.openMenuItem_Click);
        // 
        // menuStrip
        // 
        this.menuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
        this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.helpMenuItem,
            this.btnDevelopProgram,
            this.btnDevelopersWebsite,
            this.btnFreeOfficeComponents,
            this.registerMenuItem});
        this.menuStrip.Location = new System.Drawing.Point(0, 0);
        this.menuStrip.Name = "menuStrip";
        this.menuStrip.Padding = new System.Windows.Forms.Padding(6, 3, 0, 3);
        this.menuStrip.ShowItemToolTips = true;
        this.menuStrip.Size = new System.Drawing.Size(1104, 36);
        this.menuStrip.TabIndex = 6;
        this.menuStrip.Text = "menuStrip1";
        // 
        // fileMenuItem
        // 
        this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openMenuItem,
            this.menuItemSeparator,
            this.exitMenuItem});
        this.fileMenuItem.Name = "fileMenuItem";
        this.fileMenuItem.Size = new System.Drawing.Size(62, 30);
        this.fileMenuItem.Text = "File";
        // 
        // openMenuItem
        // 
        this.openMenuItem.Name = "openMenuItem";
        this.openMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
        this.openMenuItem.Size = new System.Drawing.Size(223, 34);
        this.openMenuItem.Text = "Open...";
        this.openMenuItem.Click += new System.EventHandler(this.openMenuItem_Click);
        // 
        // menuItemSeparator
        // 
        this.menuItemSeparator.Name = "menuItemSeparator";
        this.menuItemSeparator.Size = new System.Drawing.Size(220, 6);
        // 
        // exitMenuItem
        // 
        this.exitMenuItem.Name = "exitMenuItem";
        this.exitMenuItem.Size = new System.Drawing.Size(223, 34);
        this.exitMenuItem.Text = "Exit";
        this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
        // 
        // helpMenuItem
        // 
        this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.supportMenuItem,
            this.aboutMenuItem});
        this.helpMenuItem.Name = "helpMenuItem";
        this.helpMenuItem.Size = new System.Drawing.Size(65, 30);
        this.helpMenuItem.Text = "Help";
        // 
        // supportMenuItem
        // 
        this.supportMenuItem.Name = "supportMenuItem";
        this.supportMenuItem.Size = new System.Drawing.Size(215, 34);
        this.supportMenuItem.Text = "Get Support";
        this.supportMenuItem.Click += new System.EventHandler(this.btnGetSupport_Click);
        // 
        // aboutMenuItem
        // 
        this.aboutMenuItem.Name = "aboutMenuItem";
        this.aboutMenuItem.Size = new System.Drawing.Size(215, 34);
        this.aboutMenuItem.Text = "About";
        this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
        // 
        // btnDevelopProgram
        // 
        this.btnDevelopProgram.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.btnDevelopProgram.BackColor = System.Drawing.Color.DarkSeaGreen;
        this.btnDevelopProgram.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.btnDevelopProgram.ForeColor = System.Drawing.Color.White;
        this.btnDevelopProgram.Margin = new System.Windows.Forms.Padding(0, 1, 4, 2);
        this.btnDevelopProgram.Name = "btnDevelopProgram";
        this.btnDevelopProgram.Size = new System.Drawing.Size(154, 27);
        this.btnDevelopProgram.Text = "Need a program like this?";
        this.btnDevelopProgram.ToolTipText = "Get more products from Contoso!";
        this.btnDevelopProgram.Click += new System.EventHandler(this.btnDevelopProgram_Click);
        // 
        // btnFreeOfficeComponents
        // 
        this.btnFreeOfficeComponents.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.btnFreeOfficeComponents.BackColor = System.Drawing.Color.CornflowerBlue;
        this.btnFreeOfficeComponents.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.btnFreeOfficeComponents.ForeColor = System.Drawing.Color.White;
        this.btnFreeOfficeComponents.Margin = new System.Windows.Forms.Padding(0, 1, 4, 2);
        this.btnFreeOfficeComponents.Name = "btnFreeOfficeComponents";
        this.btnFreeOfficeComponents.Size = new System.Drawing.Size(88, 27);
        this.btnFreeOfficeComponents.Text = "Download";
        this.btnFreeOfficeComponents.ToolTipText = "Get more products from Contoso!";
        this.btnFreeOfficeComponents.Click += new System.EventHandler(this.btnFreeOfficeComponents_Click);
        // 
        // btnDevelopersWebsite
        // 
        this.btnDevelopersWebsite.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.btnDevelopersWebsite.BackColor = System.Drawing.Color.Crimson;
        this.btnDevelopersWebsite.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.btnDevelopersWebsite.ForeColor = System.Drawing.Color.White;
        this.btnDevelopersWebsite.Margin = new System.Windows.Forms.Padding(0, 1, 4, 2);
        this.btnDevelopersWebsite.Name = "btnDevelopersWebsite";
        this.btnDevelopersWebsite.Size = new System.Drawing.Size(185, 27);
        this.btnDevelopersWebsite.Text = "Developer\'s Website";
        this.btnDevelopersWebsite.ToolTipText = "Products for Visual Studio, Webdev and More";
        this.btnDevelopersWebsite.Click += new System.EventHandler(this.btnDevelopersWebsite_Click);
        // 
        // registerMenuItem
        // 
        this.registerMenuItem.Image = global::XLSViewer.Properties.Resources.key_icon_16x16;
        this.registerMenuItem.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
        this.registerMenuItem.Name = "registerMenuItem";
        this.registerMenuItem.Size = new System.Drawing.Size(271, 30);
        this.registerMenuItem.Text = "Check this Out! Purchase License";
        this.registerMenuItem.Click += new System.EventHandler(this.registerMenuItem_Click);
        // 
        // openFileDlg
        // 
        this.openFileDlg.Filter = resources.GetString("openFileDlg.Filter");
        this.openFileDlg.SupportMultiDottedExtensions = true;
        // 
        // XLSViewerForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(1104, 809);
        this.Controls.Add(this._lblWelcome);
        this.Controls.Add(this.menuStrip);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.Name = "XLSViewerForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Simple XLS Viewer";
        this.LocationChanged += new System.EventHandler(this.XLSViewerForm_LocationChanged);
        this.SizeChanged += new System.EventHandler(this.XLSViewerForm_SizeChanged);
        this.menuStrip.ResumeLayout(false);
        this.menuStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private void XLSViewerForm_SizeChanged(object sender, EventArgs e)
    {
        // The maximized flag is stored on every resize, while bounds are stored only for a normal
        // or minimized window, so the size from before maximizing is what the constructor
        // restores.
        AppSettings.Config.IsMaximized = (this.WindowState == FormWindowState.Maximized);

        if (this.WindowState != FormWindowState.Maximized)
        {
            AppSettings.Config.WindowPlacement = this.Bounds;
        }
    }

    private void XLSViewerForm_LocationChanged(object sender, EventArgs e)
    {
        // save normal window bounds
        if (this.WindowState != FormWindowState.Maximized)
        {
            AppSettings.Config.WindowPlacement = this.Bounds;
        }
    }

    private void btnFreeOfficeComponents_Click(object sender, EventArgs e)
    {
        using (Process proc = new Process())
        {
            proc.StartInfo.FileName = "https://www.contoso.example/download/#SpreadsheetDotNET";
            // Shell execution is what lets a web address open in the default browser; a launch
            // failure is shown as a message instead of propagating out of the click handler.
            proc.StartInfo.UseShellExecute = true;

            try
            {
                proc.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName);
            }
        }
    }

    private void exitMenuItem_Click(object sender, EventArgs e)
    {
        // Closing raises OnClosing, which saves the configuration before the form goes away.
        Close();
    }

    private void btnDevelopProgram_Click(object sender, EventArgs e)
    {
        using (Process proc = new Process())
        {
            proc.StartInfo.FileName = "https://www.contoso.example/download/";
            proc.StartInfo.UseShellExecute = true;

            try
            {
                proc.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName);
            }
        }
    }

    private void btnDevelopersWebsite_Click(object sender, EventArgs e)
    {
        using (Process proc = new Process())
        {
            proc.StartInfo.FileName = "https://www.contoso.example/";
            proc.StartInfo.UseShellExecute = true;

            try
            {
                proc.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName);
            }
        }
    }

    private void aboutMenuItem_Click(object sender, EventArgs e)
    {
        using (AboutDialog frmAbout = new AboutDialog())
        {
            // Shown without an owner window and disposed by the using block once it closes.
            frmAbout.ShowDialog();
        }
    }

    private void btnGetSupport_Click(object sender, EventArgs e)
    {
        using (Process proc = new Process())
        {
            proc.StartInfo.FileName = "https://support.contoso.example/";
            proc.StartInfo.UseShellExecute = true;

            try
            {
                proc.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.ProductName);
            }
        }
    }
}
