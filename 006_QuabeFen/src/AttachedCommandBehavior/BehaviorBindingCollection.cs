namespace AttachedCommandBehavior
{
    public class BehaviorBindingCollection : System.Windows.FreezableCollection<BehaviorBinding>
    {
        /// <summary>
        /// Owner is a plain field, not a dependency property, so it is not part of the Freezable
        /// state.
        /// </summary>
        private System.Windows.DependencyObject mOwner;
        public System.Windows.DependencyObject Owner { get { return (mOwner); } set { mOwner = value; } }
    }
}
