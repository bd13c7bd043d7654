using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PelsaVia.Controls
{
    /// <summary>
    /// The drop-down list of a DMComboBox. Choosing an entry stores it in SelectedItem and then
    /// raises Click once, so Click handlers can read the choice.
    /// </summary>
    public class DMComboBoxMenu : ContextMenuStrip
    {
        private DMComboBoxMenuItem selectedItem;

        /// <summary>
        /// The container disposes the menu together with the control that owns it.
        /// </summary>
        public DMComboBoxMenu(IContainer container) : base(container)
        {
        }

        /// <summary>
        /// The entries a new menu starts with: none, since the owner fills the menu from its own
        /// items.
        /// </summary>
        public DMComboBoxMenuItem[] DMItems
        {
            get { return new DMComboBoxMenuItem[0]; }
        }

        /// <summary>
        /// The entry chosen last; null until one is chosen.
        /// </summary>
        public DMComboBoxMenuItem SelectedItem
        {
            get { return this.selectedItem; }
        }

        protected override void OnItemClicked(ToolStripItemClickedEventArgs e)
        {
            this.selectedItem = e.ClickedItem as DMComboBoxMenuItem;
            base.OnItemClicked(e);
            base.OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// A click on the strip itself is not a choice, so Click is raised only from
        /// OnItemClicked.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
        }
    }

    /// <summary>
    /// One entry of a DMComboBoxMenu.
    /// </summary>
    public class DMComboBoxMenuItem : ToolStripMenuItem
    {
        public DMComboBoxMenuItem(string text) : base(text)
        {
        }
    }
}
