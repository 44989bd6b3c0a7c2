using InplaceEditBoxLib.Events;

namespace IDEA.UI.PrismTestApp.ViewModels
{
    public class TestItem : ITestNameContainer
    {
        public string Name { get; set; }
        public event RequestEditEventHandler RequestEdit;

        /// <summary>
        /// With no subscriber to RequestEdit, the request is dropped.
        /// </summary>
        public void RequestEditMode(RequestEditEvent requestEditEvent)
        {
            RequestEdit?.Invoke(this, new RequestEditEventArgs(requestEditEvent));
        }

        public TestItem(string name)
        {
            Name = name;
        }
    }
}
