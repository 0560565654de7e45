using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Asks whether the closest file in the file set's folder is the database file. Yes accepts
    /// it; a file chosen by hand comes back in Filename, which stays null otherwise.
    /// </summary>
    public partial class MatchFileForm : Form
    {
        public string FileSetFolder;
        public string Filename;

        public MatchFileForm()
        {
            InitializeComponent();
        }

        public void SetThumbnailImage(Image Img)
        {
            picThumbnail.Image = Img;
        }

        public void SetFileImage(Image Img)
        {
            picFile.Image = Img;
        }

        private void MatchFileForm_Load(object sender, EventArgs e)
        {
            lblFolder.Text = FileSetFolder;
        }

        private void btnChooseFile_Click(object sender, EventArgs e)
        {
            openFileDialog.InitialDirectory = FileSetFolder;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                Filename = openFileDialog.FileName;
                DialogResult = DialogResult.OK;
            }
        }
    }
}
