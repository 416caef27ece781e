/*
 * Wraps a SkinButton as an item of the media player control bar and stores the per-button data the
 * bar uses: a style, a pushed flag, two drop-down menus and four skin images. The one-argument
 * constructor forwards to the two-argument one with the PushButton style. That constructor passes
 * the button to the base item, keeps it, and takes its context menu. Everything else is stored
 * state, and this class does nothing in response when any of it changes.
 */
using System.Drawing;
using System.Windows.Forms;
using Soft.Controls.UC;

namespace Soft.Video.Windows
{
    /// <summary>
    /// 媒体播放器控制栏上的按钮类
    /// </summary>
    public class OVMediaPlayBarButton : OVMediaPlayBarItem
    {
        /// <summary>
        /// 下拉菜单对象
        /// </summary>
        private ContextMenuStrip _dropDownMenu;

        /// <summary>
        /// Kept separately from _dropDownMenu. No constructor sets it, so it stays null until
        /// DropMenuWpf is assigned.
        /// </summary>
        private IContextMenu _dropMenuWpf;
        /// <summary>
        /// 按钮对象
        /// </summary>
        private Controls.UC.SkinButton _sbutton;
		/// <summary>
		/// 按钮的风格
		/// </summary>
		private OVMediaPlayControlBarButtonStyle _buttonStyle;
        /// <summary>
		/// 皮肤通用常规态图片
        /// </summary>
        private Image _imgNormal;
        /// <summary>
        /// 皮肤通用悬停态图片
        /// </summary>
        private Image _imgHover;
        /// <summary>
        /// 皮肤通用按下态图片
        /// </summary>
        private Image _imgPressed;
        /// <summary>
        /// 皮肤通用禁用态图片
        /// </summary>
        private Image _imgDisable;

        /// <summary>
        /// 初始化播放器控制栏元素
        /// </summary>
        public OVMediaPlayBarButton(SkinButton sbutton)
            : this(sbutton, OVMediaPlayControlBarButtonStyle.PushButton)
        { }

        /// <summary>
        /// 初始化播放器控制栏元素
        /// </summary>
        public OVMediaPlayBarButton(SkinButton sbutton, OVMediaPlayControlBarButtonStyle buttonStyle)
            : base(sbutton)
        {
            // The same button goes to the base constructor and is kept here, so Sbutton returns
            // that instance. Its ContextMenuStrip is read only once, so a menu assigned to the
            // button later does not reach DropDownMenu.
            this._sbutton = sbutton;
            _buttonStyle = buttonStyle;
            //获取菜单
            this._dropDownMenu = sbutton.ContextMenuStrip;
        }

        /// <summary>
        /// 获取界面按钮对象
        /// </summary>
        internal SkinButton Sbutton
        {
            get { return _sbutton; }
        }
        /// <summary>
        /// 控制栏右边的按钮设置下拉菜单
        /// </summary>
        public ContextMenuStrip DropDownMenu
        {
            get
            {
                return _dropDownMenu;
            }

            set
            {
                // Replaces only this object's reference. The SkinButton's own ContextMenuStrip is
                // left unchanged.
                _dropDownMenu = value;
            }
        }

        /// <summary>
        /// 控制栏右边的按钮设置下拉菜单
        /// </summary>
        public IContextMenu DropMenuWpf
        {
            get
            {
                return _dropMenuWpf;
            }
            set
            {
                _dropMenuWpf = value;
            }
        }

        /// <summary>
        /// 获取皮肤常规态图片
        /// </summary>
        public Image ImageNormal
        {
            get { return _imgNormal; }
            // Only code in the same assembly can assign this. Each image stays null until it does.
            internal set { _imgNormal = value; }
        }

        /// <summary>
        /// 获取皮肤悬停态图片
        /// </summary>
        public Image ImageHover
        {
            get { return _imgHover; }
            internal set { _imgHover = value; }
        }

        /// <summary>
        /// 获取皮肤按下态图片
        /// </summary>
        public Image ImagePressed
        {
            get { return _imgPressed; }
            internal set { _imgPressed = value; }
        }

        /// <summary>
        /// 获取皮肤禁用态图片
        /// </summary>
        public Image ImageDisable
        {
            get { return _imgDisable; }
            internal set { _imgDisable = value; }
        }

        /// <summary>
        /// Defaults to false. This class stores it without linking it to Style or the button.
        /// </summary>
        public bool Pushed { get; set; }

		public OVMediaPlayControlBarButtonStyle Style
		{
			get { return _buttonStyle; }
			// The setter only stores the value, so the style can change after construction with no
			// other effect here.
			set { _buttonStyle = value; }
		}
    }
}
