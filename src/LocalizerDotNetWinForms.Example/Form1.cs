/*
 * A form with a label and a button whose texts come from the resource manager that
 * LocalizerComponent.GetResourceManager hands back, which replaces the one created first.
 */
using System.Windows.Forms;

namespace LocalizerDotNetWinForms.Example
{
    public class Form1 : Form
    {
        private LocalizerDotNetWinForms.LocalizerComponent localizerComponent1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;

        public Form1()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            LocalizerDotNetWinForms.LocalizerComponent.GetResourceManager(typeof(Form1), out resources);
            this.localizerComponent1 = new LocalizerDotNetWinForms.LocalizerComponent();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 23);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Location = new System.Drawing.Point(12, 44);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(120, 27);
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.ClientSize = new System.Drawing.Size(284, 86);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Name = "Form1";
            this.ResumeLayout(false);
        }
    }
}
