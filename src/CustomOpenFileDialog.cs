/*
 * A plain Open dialog that lists, sorted, the names of the .xls and .xlsx files directly in one
 * folder. That folder is StartDirectory, or the current directory when it is null. The Open button
 * and a double-click close the dialog with OK only once a name is selected, and FileName then
 * joins that name back onto the folder.
 */
using System;
using System.IO;
using System.Windows.Forms;

internal class CustomOpenFileDialog : System.Windows.Forms.Form
{
    private ListBox lstFiles;
    private Button btnOK;
    private Button btnCancel;

    public CustomOpenFileDialog()
    {
        InitializeComponent();
    }

    // the folder whose spreadsheet files are listed; the current folder when null
    public string StartDirectory { get; set; }

    private string Folder
    {
        get { return StartDirectory ?? Environment.CurrentDirectory; }
    }

    public string FileName
    {
        get { return Path.GetFullPath(Path.Combine(Folder, (string)lstFiles.SelectedItem)); }
    }

    protected override void OnLoad(EventArgs e)
    {
        foreach (string file in Directory.GetFiles(Folder))
        {
            string extension = Path.GetExtension(file).ToLower();
            // The extension is lowered first, so FILE.XLS matches too; subfolders are not
            // searched.
            if (extension == ".xls" || extension == ".xlsx")
                lstFiles.Items.Add(Path.GetFileName(file));
        }

        base.OnLoad(e);
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
        if (lstFiles.SelectedItem != null)
            this.DialogResult = DialogResult.OK;
    }

    private void InitializeComponent()
    {
        this.lstFiles = new System.Windows.Forms.ListBox();
        this.btnOK = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // lstFiles
        // 
        this.lstFiles.Location = new System.Drawing.Point(12, 12);
        this.lstFiles.Name = "lstFiles";
        this.lstFiles.Size = new System.Drawing.Size(360, 212);
        this.lstFiles.Sorted = true;
        this.lstFiles.DoubleClick += new System.EventHandler(this.btnOK_Click);
        // 
        // btnOK
        // 
        this.btnOK.Location = new System.Drawing.Point(216, 235);
        this.btnOK.Name = "btnOK";
        this.btnOK.Text = "Open";
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(297, 235);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Text = "Cancel";
        // 
        // CustomOpenFileDialog
        // 
        this.AcceptButton = this.btnOK;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(384, 270);
        this.Controls.Add(this.lstFiles);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.btnCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "CustomOpenFileDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Open";
        this.ResumeLayout(false);
    }
}
