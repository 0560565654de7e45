using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class MatchFileForm : Form
    {
        public string FileSetFolder;
        public string Filename;

        public void SetThumbnailImage(Image Img)
        {
            throw new NotImplementedException("issue 7");
        }

        public void SetFileImage(Image Img)
        {
            throw new NotImplementedException("issue 7");
        }
    }
}
