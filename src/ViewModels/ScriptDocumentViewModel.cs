/*
 * View model for a script document. On construction it fills a Script with placeholder steps and a
 * list of TestItems with the first one selected. It also builds a list of option strings with the
 * first one chosen. All of these are exposed as bindable properties. Commands let the view start
 * in-place renaming of the selected item and report selection changes. Closing asks the user
 * through a message box.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using InplaceEditBoxLib.Events;
using IDEA.UI.Docking.Model;
using Prism.Commands;

namespace IDEA.UI.PrismTestApp.ViewModels
{
    public class ScriptDocumentViewModel : DocumentViewModelBase
    {
        #region Fields
        private ObservableCollection<string> _options;
        private string _searchText;
        private ObservableCollection<TestItem> _testItems;
        private TestItem _selectedItem;
        private string _nightmare;
        private ObservableCollection<Step> _selectedItems;
        #endregion
        #region Properties
        public Script MyScript { get; set; }

        public ObservableCollection<string> Options
        {
            get => _options;
            set => SetProperty(ref _options, value);
        }
        public ObservableCollection<string> SelectedOptions { get; }

        public string SearchText
        {
            get => _searchText;
            set => SetProperty(ref _searchText, value);
        }

        public ObservableCollection<TestItem> TestItems
        {
            get => _testItems;
            set => SetProperty(ref _testItems, value);
        }

        public TestItem SelectedItem
        {
            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }

        public string NightmareText
        {
            get => _nightmare;
            set => SetProperty(ref _nightmare, value);
        }
        #endregion
        #region Commands

        public DelegateCommand StartRenameCommand { get; set; }

        public DelegateCommand<object> TestCommand { get; set; }

        public ObservableCollection<Step> SelectedItems
        {
            get => _selectedItems;
            set => SetProperty(ref _selectedItems, value);
        }

        public DelegateCommand<object> SelectionChangedCommand { get; set; }

        #endregion
        /// <summary>
        /// Adds subchildren × subchildren steps directly to the given collection, none nested. Each
        /// step has an empty Children collection. Names use only j, so with the default 3 the nine
        /// steps are Step0, Step1, Step2 repeated three times.
        /// </summary>
        private void CreateFakeScript(ObservableCollection<Step> steps, int subchildren = 3)
        {
            for (int i = 0; i < subchildren; i++)
            {
                for (int j = 0; j < subchildren; j++)
                {
                    var step = new Step();
                    step.Children = new ObservableCollection<Step>();
                    step.Name = $"Step{j}";
                    steps.Add(step);
                }
            }
        }

        public ScriptDocumentViewModel()
        : base("doc")
        {
            // "Script" is the same key MainWindow passes to AddNavigatableContentId along with the
            // ScriptDocument view type.
            base.ContentKeyword = "Script";

            SelectionChangedCommand = new DelegateCommand<object>(Testing);

            SearchText = "14DAF160";
            MyScript = new Script();
            CreateFakeScript(MyScript.Steps);

            SelectedItems = new ObservableCollection<Step>();

            TestCommand = new DelegateCommand<object>(Test);
            StartRenameCommand = new DelegateCommand(StartRename);
            TestItems = new ObservableCollection<TestItem>()
            {
                new TestItem("Item 1"),
                new TestItem("Item 2"),
                new TestItem("Item 3"),
                new TestItem("Item 4")
            };
            // StartRename calls RequestEditMode on SelectedItem without a null check, so it relies
            // on an item being selected. A binding that clears the selection would make it throw.
            SelectedItem = TestItems.First();

            Options = new ObservableCollection<string>()
            {
                "jdoe1",
                "jdoe2",
                "jdoe3",
                "jdoe4",
                "jdoe5",
            };
            // This starts as "jdoe1", the first option.
            NightmareText = Options[0];

            // This is getter-only and set once here, so the view can change its contents but never
            // replace the collection.
            SelectedOptions = new ObservableCollection<string>() { Options[0] };
        }

        public override void CloseExternal(CancelEventArgs cancelEventArgs)
        {
            // The text is "Close" and the caption "Clos?". Only the No answer sets Cancel, so Yes
            // and Cancel both let the close go ahead.
            var res = MessageBox.Show("Close", "Clos?", MessageBoxButton.YesNoCancel);
            if (res == MessageBoxResult.No)
            {
                cancelEventArgs.Cancel = true;
            }
        }

        private void Test(object obj)
        {
        }

        private void StartRename()
        {
            SelectedItem.RequestEditMode(RequestEditEvent.StartEditMode);
        }

        private void Testing(object obj)
        {
        }

        protected override void LoadDocumentData(int id, object context)
        {
        }


        /// <summary>
        /// Returns an already-completed task, so awaiting callers continue at once.
        /// </summary>
        public override System.Threading.Tasks.Task SaveChangesAsync()
        {
            return System.Threading.Tasks.Task.CompletedTask;
        }

        public override void SaveChanges()
        {
        }
    }
}
