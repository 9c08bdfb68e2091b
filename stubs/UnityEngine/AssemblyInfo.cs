// Part of the Unity engine stand-in: the host in example/ (and the tests through it) reads its bookkeeping: what played, which camera sees what.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Host")]
