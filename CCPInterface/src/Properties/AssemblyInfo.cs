using System.Runtime.CompilerServices;

// The processors are internal to this assembly; the tests reach them as the entry class does.
[assembly: InternalsVisibleTo("Backend.Tests")]
