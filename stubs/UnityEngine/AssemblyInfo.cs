// The host in example/ (and the tests through it) reads the stand-in's bookkeeping: what played, which camera sees what.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Host")]
