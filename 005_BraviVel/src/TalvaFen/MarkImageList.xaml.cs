/*
 * Holds the pictures shown in the list as an ObservableCollection of VideoCaptureData that is
 * bound to the list control, so adding or removing items updates the view directly. AddImage
 * appends a batch, resizes every item, selects the batch's first picture and reports its
 * PictureInfo through LoadCurrentImageEvent; clicking a picture reports its PictureInfo the same
 * way. The close button removes the matching item and then either selects and loads a neighbouring
 * picture or raises ResetPictureboxEvent once the list is empty. Key presses in the list are
 * swallowed, so selection changes only through clicks or code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalvaFen.Model;
using Soft.Controls.Wpf;

namespace TalvaFen
{
    /// <summary>
    /// 该界面主要用来显示上传要打标记的图片.
    /// 它是一个自定义控件，其中有一个按钮一张可以打标记的图片
    /// </summary>
    public partial class MarkImageList : UserControl
    {
        #region FIELD
        /// <summary>
        /// 用来表示一个自定义的委托
        /// </summary>
        public event LoadCurrentImageEventHandler LoadCurrentImageEvent;

        /// <summary>
        /// 用来表示一个委托
        /// </summary>
        public event ResetPictureboxEventHandler ResetPictureboxEvent;

        /// <summary>
        /// 用来存储图片的一些信息
        /// </summary>
        private ObservableCollection<VideoCaptureData> _listImages = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public MarkImageList()
        {
            InitializeComponent();
            // Created here, so pictures handed in before the list is shown (the start's marks.txt) are kept.
            this._listImages = new ObservableCollection<VideoCaptureData>();
            this.listImage.ItemsSource = this._listImages;
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 设定每个题目的最大宽度
        /// </summary>
        private void SetControlMaxWidth()
        {
            // The width depends only on the current count: with 6 items each gets 135, and after a
            // removal leaves 5, RemoveImage calls this again and every item returns to 152.
            int maxWidth = this._listImages.Count > 5 ? 135 : 152;
            foreach (VideoCaptureData vcData in this._listImages)
            {
                // Null entries are skipped so one empty slot does not stop the rest from being
                // resized.
                if (vcData == null)
                {
                    continue;
                }

                vcData.MaxWidth = maxWidth;
            }
        }

        /// <summary>
        /// 加载当前题目
        /// </summary>
        /// <param name="pictureInfo"></param>
        private void LoadPictureInfo(PictureInfo pictureInfo)
        {
            // A null PictureInfo raises no event, so callers can pass a Tag or property that may
            // be missing.
            if (pictureInfo == null)
            {
                return;
            }

            if (LoadCurrentImageEvent != null)
            {
                if (pictureInfo == null)
                {
                    return;
                }

                this.LoadCurrentImageEvent(pictureInfo);
            }
        }
        #endregion

        #region 共有方法
        /// <summary>
        /// 向已经存在的List中加入图片
        /// </summary>
        /// <param name="vcDataList"></param>
        public void AddImage(List<VideoCaptureData> vcDataList)
        {
            // A null or empty batch adds nothing and leaves the current selection and loaded
            // picture unchanged.
            if (this._listImages == null || vcDataList == null || vcDataList.Count == 0)
            {
                return;
            }

            foreach (VideoCaptureData data in vcDataList)
            {
                this._listImages.Add(data);
            }

            this.SetControlMaxWidth();
            // The first picture of the new batch, not the last, is loaded, selected and scrolled
            // into view, even when the list already held other pictures.
            this.LoadPictureInfo(vcDataList[0].PictureInfoProp);

            vcDataList[0].IsSelected = true;
            this.listImage.ScrollIntoView(vcDataList[0]);
        }

        /// <summary>
        /// 获得列表中的第一项
        /// </summary>
        /// <returns></returns>
        public TalvaFen.Model.VideoCaptureData GetVideoCaptureData()
        {
            // Returns the first item in the list, not the selected one, and null when the list is
            // empty.
            if (this._listImages != null && this._listImages.Count > 0)
            {
                return this._listImages[0];
            }

            return null;
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 从列表中移除指定图片，并选中相邻的图片；
        /// 列表为空时重置图片框
        /// </summary>
        private void RemoveImage(PictureInfo pictureInfo)
        {
            // Items are matched by reference to the PictureInfo, and the method returns after the
            // first match, so only one item is removed per click.
            for (int i = 0; i < this._listImages.Count; i++)
            {
                VideoCaptureData vcData = this._listImages[i];
                if (vcData == null)
                {
                    continue;
                }

                // The item of the clicked picture is removed: pictures opened together share their
                // index (the list's count), and one file may be opened twice.
                if (vcData.PictureInfoProp == pictureInfo)
                {
                    this._listImages.Remove(vcData);
                    this.SetControlMaxWidth();

                    // With nothing left, the picture box is reset and nothing is selected or
                    // loaded.
                    if (this._listImages.Count == 0)
                    {
                        if (ResetPictureboxEvent != null)
                        {
                            this.ResetPictureboxEvent();
                        }

                        return;
                    }
                    else
                    {
                        // After removal the item that followed now sits at index i; if the removed
                        // item was last, i equals Count and the new last item is chosen instead.
                        // With 3 items, removing index 2 selects index 1, while removing index 0
                        // selects the item that moved to index 0.
                        vcData = i == this._listImages.Count ? this._listImages[--i] : this._listImages[i];
                        if (vcData == null)
                        {
                            return;
                        }

                        vcData.IsSelected = true;
                        this.LoadPictureInfo(vcData.PictureInfoProp);

                        return;
                    }
                }
            }
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// 该方法主要用于对界面上的各种数据进行初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 该方法在点击了当前界面的图片后执行,加载该图片对应的题目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Image ibtnImage = sender as Image;
            if (ibtnImage == null)
            {
                return;
            }

            // The Tag is expected to hold the PictureInfo; any other Tag gives null and nothing is
            // loaded.
            PictureInfo pictureInfo = ibtnImage.Tag as PictureInfo;
            LoadPictureInfo(pictureInfo);
        }

        /// <summary>
        /// 该方法在点击了当前界面的删除图片按钮后执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            XButton btnClose = sender as XButton;

            // The button's Tag carries the PictureInfo whose item is to be removed.
            PictureInfo pictureInfo = btnClose.Tag as PictureInfo;
            this.RemoveImage(pictureInfo);
        }

        /// <summary>
        /// 上下键不实现功能向上向下移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listImage_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Every key reaching the list is marked handled in the preview phase, not only up and
            // down.
            e.Handled = true;
        }
        #endregion
    }
}
