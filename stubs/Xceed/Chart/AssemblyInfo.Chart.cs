// Stand-in for Xceed.Chart: the partial Xceed.Chart.Standard source (003) writes internal fields of
// these types by name, as it did inside the library.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Xceed.Chart.Standard")]
