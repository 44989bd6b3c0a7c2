/*
 * Tests two view models on their own, with no container. One test starts a rename on a script
 * document and checks which rename arguments take effect. The other drives a progress reporter
 * through indeterminate, determinate and closed states while it records property change
 * notifications.
 */
using System;
using System.Collections.Generic;
using IDEA.CommonModels.Interfaces.Progress;
using IDEA.UI.PrismTestApp.ViewModels;
using InplaceEditBoxLib.Events;
using Xunit;

namespace IDEA.UI.PrismTestApp.Tests
{
    public class ViewModelTests
    {
        [Fact]
        public void StartRenameAsksTheSelectedItemToEditAndOnlyATupleRenamesIt()
        {
            var document = new ScriptDocumentViewModel();
            var item = document.SelectedItem;
            var requests = new List<RequestEditEvent>();
            // The handler checks that the sender is the selected item itself, so the request is
            // known to reach that item and no copy of it.
            item.RequestEdit += (s, e) => { Assert.Same(item, s); requests.Add(e.Request); };

            document.StartRenameCommand.Execute(null);
            Assert.Equal(RequestEditEvent.StartEditMode, Assert.Single(requests));

            // Neither a plain string nor a tuple whose second element is some other object may
            // rename the item, so the display name still shows its starting value.
            item.OnRenameCommand.Execute("Ignored");
            item.OnRenameCommand.Execute(Tuple.Create<string, object>("Ignored", "not an item"));
            Assert.Equal("Item 1 + ITEM 1", item.DisplayName);

            // The rename applies only when the tuple carries the item itself as its second
            // element. DisplayName then follows Name.
            item.OnRenameCommand.Execute(Tuple.Create<string, object>("Renamed", item));
            Assert.Equal("Renamed", item.Name);
            Assert.Equal("Renamed", item.DisplayName);
        }

        [Fact]
        public void ProgressReporterFollowsDeterminateIndeterminateAndClose()
        {
            var reporter = new ProgressReporter(true, 0, 100, false, "...");
            var changed = new List<string>();
            // Property names are recorded so that closing is checked as a change notification as
            // well as a state.
            reporter.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            reporter.Indeterminate("Preparing data");
            Assert.True(reporter.IsIndeterminate);
            Assert.Equal("Preparing data", reporter.StatusMessage);

            // A single call turns off the indeterminate state and sets the percentage and the
            // message together.
            reporter.Determinate("Updating method: 42/100", 42);
            Assert.False(reporter.IsIndeterminate);
            Assert.Equal(42, reporter.Percentage);
            Assert.Equal("Updating method: 42/100", reporter.StatusMessage);

            Assert.False(reporter.IsClosed);
            reporter.Close();
            Assert.True(reporter.IsClosed);
            Assert.Contains(nameof(ProgressReporter.IsClosed), changed);
        }
    }
}
