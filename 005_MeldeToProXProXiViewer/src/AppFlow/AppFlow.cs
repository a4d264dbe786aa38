using System.Drawing;
namespace MeldeTo.ProX.ProXiViewer.AppFlow
{
    /// <summary>
    /// Holds one flow's fixed data. Every field is set only by the constructor and no setter
    /// exists, so an instance never changes after creation. Swapping a flow's editor or viewer
    /// means building a new AppFlow.
    /// </summary>
    public class AppFlow
    {
        /// <summary>
        /// The <see cref="Name"/> that this <see cref="AppFlow"/> is uniquely identified by.
        /// </summary>
        private string _name;
        /// <summary>
        /// The Description of this <see cref="AppFlow"/>.
        /// </summary>
        private string _description;
        /// <summary>
        /// The ListBoxImage for this <see cref="AppFlow"/> if one was present.
        /// </summary>
        private Image _listBoxImage;
        /// <summary>
        /// The <see cref="IAppFlowEditor"/> for this <see cref="AppFlow"/>.
        /// </summary>
        private IAppFlowEditor _editor;
        /// <summary>
        /// The <see cref="IAppFlowViewer"/> for this <see cref="AppFlow"/>.
        /// </summary>
        private IAppFlowViewer _viewer;

        /// <summary>
        /// Gets the <see cref="Name"/> that this <see cref="AppFlow"/> is uniquely identified by.
        /// </summary>
        /// <value>The <see cref="Name"/> that this <see cref="AppFlow"/> is uniquely identified by.</value>
        public string Name
        {
            get
            {
                // Returns the name exactly as passed in, with no trimming or case folding.
                // Comparisons use it as stored.
                return _name;
            }
        }

        /// <summary>
        /// Gets the Description of this <see cref="AppFlow"/>.
        /// </summary>
        /// <value>The Description of this <see cref="AppFlow"/>.</value>
        public string Description
        {
            get
            {
                return _description;
            }
        }

        /// <summary>
        /// Gets the ListBoxImage for this <see cref="AppFlow"/> if one was present.
        /// </summary>
        /// <value>The ListBoxImage for this <see cref="AppFlow"/> if one was present.</value>
        public Image ListBoxImage
        {
            get
            {
                return _listBoxImage;
            }
        }

        /// <summary>
        /// Gets the <see cref="IAppFlowEditor"/> for this <see cref="AppFlow"/>.
        /// </summary>
        /// <value>The <see cref="IAppFlowEditor"/> for this <see cref="AppFlow"/>.</value>
        public IAppFlowEditor Editor
        {
            get
            {
                return _editor;
            }
        }

        /// <summary>
        /// Gets the <see cref="IAppFlowViewer"/> for this <see cref="AppFlow"/>.
        /// </summary>
        /// <value>The <see cref="IAppFlowViewer"/> for this <see cref="AppFlow"/>.</value>
        public IAppFlowViewer Viewer
        {
            get
            {
                return _viewer;
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="AppFlow"/> class.
        /// </summary>
        /// <param name="name">The name of the new instance.  This must be unique.</param>
        /// <param name="description">The description of the new instance.</param>
        /// <param name="listBoxImage">Image for the specified <see cref="AppFlow"/>.</param>
        /// <param name="editor">the associated <see cref="IAppFlowEditor"/>.</param>
        /// <param name="viewer">the associated <see cref="IAppFlowViewer"/>.</param>
        public AppFlow(string name, string description, Image listBoxImage, IAppFlowEditor editor, IAppFlowViewer viewer)
        {
            // Uniqueness of the name is not checked here. A duplicate or null name is stored as
            // given, so any lookup by Name has to enforce uniqueness itself.
            _name = name;
            _description = description;
            // The image may be null when a flow has none. The reference is kept as passed and this
            // class never disposes it.
            _listBoxImage = listBoxImage;
            // The editor and viewer are stored without a null check. Callers that open a flow
            // through Editor or Viewer get null back if null was passed in.
            _editor = editor;
            _viewer = viewer;
        }   // end constructor
    }   // end class AppFlow
}   // end namespace MeldeTo.ProX.ProXiViewer.AppFlow
