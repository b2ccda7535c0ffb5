using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Soltavel.Tests")]
