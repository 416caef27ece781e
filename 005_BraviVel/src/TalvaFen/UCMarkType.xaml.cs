/*
 * Shows one sample's information across child controls. The ucBasicInfo panel is always bound, and
 * the radio buttons switch between the ucMan, ucCar and ucThing panels so that one of them shows
 * at a time. Setting SampleInfo rebinds all four children to the matching parts of the operator.
 * If none is assigned before the control loads, an empty operator is created.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TalvaFen
{
    /// <summary>
    /// UCMarkType.xaml 的交互逻辑
    /// </summary>
    public partial class UCMarkType : UserControl
    {
        public UCMarkType()
        {
            InitializeComponent();
        }

        public SampleInfoOperator SampleInfo
        {
            get { return _sampleInfo; }
            // Each child control gets its own part of the operator as DataContext; the value must
            // not be null, because its members are read immediately.
            set
            {
                _sampleInfo = value;
                ucBasicInfo.DataContext = _sampleInfo.BasicInfoOperator;
                ucMan.DataContext = _sampleInfo.ManInfoOperator;
                ucCar.DataContext = _sampleInfo.CarInfoOperator;
                ucThing.DataContext =  _sampleInfo.ThingInfoOperator;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // A default is created only when no operator was assigned before loading, so an
            // earlier assignment is kept.
            if (_sampleInfo == null)
            {
                SampleInfo = new SampleInfoOperator();
            }
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var rad = sender as RadioButton;
            if (rad == null)
            {
                return;
            }
            // The chosen panel is shown and the other two collapsed; ucBasicInfo is not touched,
            // and a sender matching none of the three buttons changes nothing.
            if (rad.Equals(selectMan))
            {
                ucMan.Visibility = Visibility.Visible;
                ucCar.Visibility = Visibility.Collapsed;
                ucThing.Visibility = Visibility.Collapsed;
            }
            else if (rad.Equals(selectCar))
            {
                ucMan.Visibility = Visibility.Collapsed;
                ucCar.Visibility = Visibility.Visible;
                ucThing.Visibility = Visibility.Collapsed;
            }
            else if (rad.Equals(selectThing))
            {
                ucMan.Visibility = Visibility.Collapsed;
                ucCar.Visibility = Visibility.Collapsed;
                ucThing.Visibility = Visibility.Visible;
            }
        }

        private SampleInfoOperator _sampleInfo;
    }
}
