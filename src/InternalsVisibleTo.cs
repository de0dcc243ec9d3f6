using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ComprehensiveTests")]
