/*
 * A menu item that holds what TalneNex.DrawItem reads: left and right images, each with a hover
 * variant, the hover background colour, and the text. All properties are plain fields with no
 * validation. Setting them raises no notification and does not invalidate any control.
 */
using System.Drawing;
using System.Windows.Forms;


namespace PelsaVia
{
    public class TalneNexMenuItem : PelsaVia.Controls.TalneNexItem
    {

        private Image _image;

        public Image Image
        {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>
        /// When this is null, Image is drawn while the item is hovered.
        /// </summary>
        private Image _imageHover;

        public Image HoverImage
        {
            get { return _imageHover; }
            set { _imageHover = value; }
        }

        /// <summary>
        /// Defaults to white and is filled behind the item only while it is under the mouse.
        /// </summary>
        private Color _mouseBackColor = Color.White;

        public Color MouseBackColor
        {
            get { return _mouseBackColor; }
            set { _mouseBackColor = value; }
        }

        private int _height;

        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }


        private int _width;

        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        private string _text;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Drawn 8 px inside the item's right edge and vertically centred. Its width plus 16 px is
        /// taken from the text area.
        /// </summary>
        private Image rightImage;

        public Image RightImage
        {
            get { return rightImage; }
            set { rightImage = value; }
        }

        /// <summary>
        /// When this is null, RightImage is drawn while the item is hovered.
        /// </summary>
        private Image rightHoverImage;

        public Image RightHoverImage
        {
            get { return rightHoverImage; }
            set { rightHoverImage = value; }
        }

        public TalneNexMenuItem()
            : base()
        {

        }



    }

    

}
