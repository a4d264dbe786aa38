using System.Runtime.CompilerServices;

// the ruler, image selector and colour panels are internal; the tests reach them
[assembly: InternalsVisibleTo("Tests")]
