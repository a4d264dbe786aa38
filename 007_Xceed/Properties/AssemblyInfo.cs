using System.Runtime.CompilerServices;

// The layout and rendering types are internal; the tests reach them.
[assembly: InternalsVisibleTo("Tests")]
