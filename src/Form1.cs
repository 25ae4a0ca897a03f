/*
 * Shows one iniFile's settings in a property grid: they are read when the form loads, edited in
 * place through the grid, and written back when the form closes.
 */
using System;
using System.Windows.Forms;

namespace SensorShowEthernet
{
    public partial class Form1 : Form
    {
        private iniFile ini = new iniFile();

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the settings; when one fails, names it and uses the defaults.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            if (!ini.ReadIniFile())
            {
                MessageBox.Show(ini.strErrMsg);
                ini.InitializeIniFile();
            }
            propertyGrid1.SelectedObject = ini;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Writes whatever the grid left in ini, which is the defaults when loading failed.
            ini.WriteIniFile();
        }
    }
}
