// Empty stand-ins for outside namespaces that some scripts import but take nothing from:
// the using lines only need the namespaces to exist. A plain stand-in written from its callers.
namespace AppDto { }
namespace NSFramework.Events { }
namespace Promot { }
namespace DeadMosquito.AndroidGoodies { }
namespace DeadMosquito.AndroidGoodies.Sample { }
