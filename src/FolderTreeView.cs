using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace NetRadioJukebox
{
    /// <summary>
    /// A tree of the folders below RootFolder. A folder's children are read when it is first
    /// expanded; until then it holds a placeholder, so that it shows an expander.
    /// </summary>
    public class FolderTreeView : TreeView
    {
        private const string PLACEHOLDER = "...";
        private string rootFolder;

        public FolderTreeView()
        {
            AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(Folder_Expanded));
        }

        public string RootFolder
        {
            get { return rootFolder; }
            set
            {
                rootFolder = value;
                Items.Clear();
                Items.Add(CreateFolderItem(value, value));
            }
        }

        /// <summary>
        /// The selected folder's full path, or RootFolder when nothing is selected.
        /// </summary>
        public string SelectedFolder
        {
            get
            {
                TreeViewItem item = SelectedItem as TreeViewItem;
                return item == null ? RootFolder : (string)item.Tag;
            }
        }

        private TreeViewItem CreateFolderItem(string path, string header)
        {
            TreeViewItem item = new TreeViewItem();
            item.Header = header;
            item.Tag = path;
            item.Items.Add(PLACEHOLDER);
            return item;
        }

        private void Folder_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = (TreeViewItem)e.OriginalSource;
            if (item.Items.Count != 1 || !PLACEHOLDER.Equals(item.Items[0]))
            {
                return;
            }
            item.Items.Clear();
            try
            {
                foreach (string dir in Directory.GetDirectories((string)item.Tag))
                {
                    item.Items.Add(CreateFolderItem(dir, Path.GetFileName(dir)));
                }
            }
            catch (Exception)
            {
                // A folder that cannot be read shows no children.
            }
        }
    }
}
