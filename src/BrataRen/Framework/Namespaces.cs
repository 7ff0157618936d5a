// Namespaces the code imports without using a type of theirs.
namespace BrataRen.Framework.Core.Timer { }
namespace BrataRen.Framework.Threading { }
namespace BrataRen.Framework.Components { }
namespace BrataRen.Framework.Menu { }
namespace BrataRen.Framework.Services.InputService { }
namespace BrataRen.Framework.Services.Facebook { }
namespace BrataRen.Framework.Services.GameBackend.SendMessage { }
