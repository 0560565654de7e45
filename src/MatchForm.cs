using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Shows a database thumbnail beside the closest local files. OK with a candidate picked sets
    /// SelectedIndex to its position in CandidateImages; otherwise it stays -1.
    /// </summary>
    public partial class MatchForm : Form
    {
        public List<Image> CandidateImages;
        public int SelectedIndex = -1;

        public MatchForm()
        {
            InitializeComponent();
        }

        public void SetThumbnailImage(Image Img)
        {
            picThumbnail.Image = Img;
        }

        private void MatchForm_Load(object sender, EventArgs e)
        {
            if (CandidateImages == null)
                return;
            // A candidate without a picture keeps its place as an empty square.
            for (int i = 0; i < CandidateImages.Count; i++)
            {
                imlCandidates.Images.Add(CandidateImages[i] ?? new Bitmap(1, 1));
                lstCandidates.Items.Add(new ListViewItem((i + 1).ToString(), i));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SelectedIndex = lstCandidates.SelectedIndices.Count > 0 ? lstCandidates.SelectedIndices[0] : -1;
        }

        private void lstCandidates_DoubleClick(object sender, EventArgs e)
        {
            btnOK.PerformClick();
        }
    }
}
