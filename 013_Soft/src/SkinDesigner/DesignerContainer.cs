/*
 * Creates an empty component container in InitializeComponent and stores it in the components
 * field.
 */
using System.ComponentModel;

namespace SkinDesigner
{
    internal class DesignerContainer
    {
        private IContainer components;

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
