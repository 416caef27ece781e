/*
 * Holds the SampleObject that derived view models edit; a null field is replaced by a new empty
 * one on the next read.
 */
using System.Windows;
using StructuredDataLib;


namespace TalvaFen
{
    public class BaseOperator : ViewModelBase
    {
        private SampleObject _sampleObj;
        public SampleObject SampleObj
        {
            get { return _sampleObj ?? (_sampleObj = new SampleObject()); }
            set { _sampleObj = value; }
        }

        public BaseOperator()
        {
            _sampleObj = new SampleObject();
        }
    }
}
