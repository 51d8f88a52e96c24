/*
 * Hosts a configuration page: a one-column layout with an instructions panel in the top row and a
 * filling row below, made into a design-time container by ParentControlDesigner.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;

namespace CALLABEX.RMS.Plugin.Common.UI.Controls
{
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    [System.Drawing.ToolboxBitmap(typeof(ConfigurationPagePanel))]
    public partial class ConfigurationPagePanel : UserControl
    {
        public ConfigurationPagePanel()
        {
            this.InitializeComponent();
        }
    }
}
