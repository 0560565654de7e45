using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class MatchForm : Form
    {
        public List<Image> Images2;
        public int SelectedIndex;

        public void SetImage1(Image Img)
        {
            throw new NotImplementedException("issue 7");
        }
    }
}
