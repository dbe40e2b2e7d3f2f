/*
 * A dialog that takes a licence name and registration key. Its two properties read and write the
 * text boxes directly, so values set before showing it appear as defaults.
 */
using System.Windows.Forms;

internal class LicenseDialog : System.Windows.Forms.Form
{
    private Label lblName;
    private TextBox txtName;
    private Label lblKey;
    private TextBox txtKey;
    private Button btnOK;
    private Button btnCancel;

    public LicenseDialog()
    {
        InitializeComponent();
    }

    public string LicenseName
    {
        get { return txtName.Text; }
        set { txtName.Text = value; }
    }

    public string RegistrationKey
    {
        get { return txtKey.Text; }
        set { txtKey.Text = value; }
    }

    private void InitializeComponent()
    {
        this.lblName = new System.Windows.Forms.Label();
        this.txtName = new System.Windows.Forms.TextBox();
        this.lblKey = new System.Windows.Forms.Label();
        this.txtKey = new System.Windows.Forms.TextBox();
        this.btnOK = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // lblName
        // 
        this.lblName.AutoSize = true;
        this.lblName.Location = new System.Drawing.Point(12, 15);
        this.lblName.Name = "lblName";
        this.lblName.Text = "Name:";
        // 
        // txtName
        // 
        this.txtName.Location = new System.Drawing.Point(115, 12);
        this.txtName.Name = "txtName";
        this.txtName.Size = new System.Drawing.Size(245, 20);
        // 
        // lblKey
        // 
        this.lblKey.AutoSize = true;
        this.lblKey.Location = new System.Drawing.Point(12, 45);
        this.lblKey.Name = "lblKey";
        this.lblKey.Text = "Registration key:";
        // 
        // txtKey
        // 
        this.txtKey.Location = new System.Drawing.Point(115, 42);
        this.txtKey.Name = "txtKey";
        this.txtKey.Size = new System.Drawing.Size(245, 20);
        // 
        // btnOK
        // 
        this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOK.Location = new System.Drawing.Point(204, 78);
        this.btnOK.Name = "btnOK";
        this.btnOK.Text = "OK";
        // 
        // btnCancel
        // 
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(285, 78);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Text = "Cancel";
        // 
        // LicenseDialog
        // 
        this.AcceptButton = this.btnOK;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(372, 113);
        this.Controls.Add(this.lblName);
        this.Controls.Add(this.txtName);
        this.Controls.Add(this.lblKey);
        this.Controls.Add(this.txtKey);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.btnCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "LicenseDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Purchase License";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
