/*
 * A fixed-size About box showing the product name and assembly version; OK, Enter or Escape closes
 * it.
 */
using System.Windows.Forms;

internal class AboutDialog : System.Windows.Forms.Form
{
    private Label lblProduct;
    private Button btnOK;

    public AboutDialog()
    {
        InitializeComponent();

        lblProduct.Text = this.ProductName + " " + GetType().Assembly.GetName().Version;
    }

    private void InitializeComponent()
    {
        this.lblProduct = new System.Windows.Forms.Label();
        this.btnOK = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // lblProduct
        // 
        this.lblProduct.Location = new System.Drawing.Point(12, 15);
        this.lblProduct.Name = "lblProduct";
        this.lblProduct.Size = new System.Drawing.Size(260, 40);
        // 
        // btnOK
        // 
        this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOK.Location = new System.Drawing.Point(197, 65);
        this.btnOK.Name = "btnOK";
        this.btnOK.Text = "OK";
        // 
        // AboutDialog
        // 
        this.AcceptButton = this.btnOK;
        this.CancelButton = this.btnOK;
        this.ClientSize = new System.Drawing.Size(284, 100);
        this.Controls.Add(this.lblProduct);
        this.Controls.Add(this.btnOK);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "AboutDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "About";
        this.ResumeLayout(false);
    }
}
