/*
 * Keeps IsInputCompleted current for bindings. Each row added to Items has its PropertyChanged
 * hooked, and each removed row has it unhooked. Any collection or row change then raises
 * PropertyChanged for IsInputCompleted, so the view reads it again. A text row has a value when
 * Text is non-empty, and a choice row when SelectedItem is set. Every setter goes through
 * SetProperty, so assigning an unchanged value raises nothing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media.Imaging;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// The input dialog's title, icon and rows. IsInputCompleted holds while every required row
    /// has a value.
    /// </summary>
    public class CommonInputDialogViewModel : ViewModelBase
    {
        private string _Title;
        private BitmapSource _Icon;

        public string Title
        {
            get { return _Title; }
            set { SetProperty(ref _Title, value, nameof(Title)); }
        }

        /// <summary>
        /// No icon is shown when null.
        /// </summary>
        public BitmapSource Icon
        {
            get { return _Icon; }
            set { SetProperty(ref _Icon, value, nameof(Icon)); }
        }

        public ObservableCollection<CommonInputDialogItemDataBase> Items { get; } = new ObservableCollection<CommonInputDialogItemDataBase>();

        public bool IsInputCompleted
        {
            // Computed on each read, not stored. It is true for an empty Items, and rows that are
            // not required never block it. For example, a required text row with Text "" keeps it
            // false until a character is typed.
            get { return Items.All(item => !item.IsRequiredField || item.HasValue); }
        }

        public CommonInputDialogViewModel()
        {
            // Hooked in the constructor while Items is still empty, so every row added afterwards
            // passes through the handler below.
            Items.CollectionChanged += Items_CollectionChanged;
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems and OldItems are null when a change carries no such rows; a Replace carries
            // both, so the new row is hooked and the old one unhooked.
            if (e.NewItems != null)
            {
                foreach (CommonInputDialogItemDataBase item in e.NewItems)
                {
                    item.PropertyChanged += Item_PropertyChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (CommonInputDialogItemDataBase item in e.OldItems)
                {
                    // Unhooking keeps a removed row from still raising IsInputCompleted changes on
                    // this dialog.
                    item.PropertyChanged -= Item_PropertyChanged;
                }
            }
            // Raised after every collection change, since adding or removing a required row can
            // flip the result.
            OnPropertyChanged(nameof(IsInputCompleted));
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // HasValue is computed and raises nothing of its own, so a change to Text or
            // SelectedItem reaches the binding only through this re-raise. Any row property change
            // triggers it, not only changes that affect the result.
            OnPropertyChanged(nameof(IsInputCompleted));
        }
    }

    /// <summary>
    /// One row of the input dialog.
    /// </summary>
    public abstract class CommonInputDialogItemDataBase : ViewModelBase
    {
        private string _Title;
        private bool _IsRequiredField;

        public string Title
        {
            get { return _Title; }
            set { SetProperty(ref _Title, value, nameof(Title)); }
        }

        public bool IsRequiredField
        {
            get { return _IsRequiredField; }
            set { SetProperty(ref _IsRequiredField, value, nameof(IsRequiredField)); }
        }

        /// <summary>
        /// Something is typed or chosen.
        /// </summary>
        public abstract bool HasValue { get; }
    }

    /// <summary>
    /// A text row; PlaceHolder is shown while the box is empty.
    /// </summary>
    public class CommonInputDialogItemTextData : CommonInputDialogItemDataBase
    {
        private string _Text;
        private string _PlaceHolder;
        private int _MaxLength;

        public string Text
        {
            get { return _Text; }
            set { SetProperty(ref _Text, value, nameof(Text)); }
        }

        public string PlaceHolder
        {
            get { return _PlaceHolder; }
            set { SetProperty(ref _PlaceHolder, value, nameof(PlaceHolder)); }
        }

        /// <summary>
        /// 0 means no limit.
        /// </summary>
        public int MaxLength
        {
            get { return _MaxLength; }
            set { SetProperty(ref _MaxLength, value, nameof(MaxLength)); }
        }

        public override bool HasValue
        {
            // Null and "" both count as empty; text of only spaces counts as a value.
            get { return !string.IsNullOrEmpty(Text); }
        }
    }

    /// <summary>
    /// A choice row.
    /// </summary>
    public class CommonInputDialogItemComboData : CommonInputDialogItemDataBase
    {
        private IList<ItemsSourceViewModel> _Items;
        private ItemsSourceViewModel _SelectedItem;

        public IList<ItemsSourceViewModel> Items
        {
            get { return _Items; }
            set { SetProperty(ref _Items, value, nameof(Items)); }
        }

        public ItemsSourceViewModel SelectedItem
        {
            get { return _SelectedItem; }
            set { SetProperty(ref _SelectedItem, value, nameof(SelectedItem)); }
        }

        public override bool HasValue
        {
            // Only whether a choice is set is checked; the choice is not checked against Items.
            get { return SelectedItem != null; }
        }
    }

    /// <summary>
    /// A choice: the name shown and the value it stands for.
    /// </summary>
    public class ItemsSourceViewModel
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
