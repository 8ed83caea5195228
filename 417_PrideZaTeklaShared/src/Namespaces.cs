// Namespaces that the Tekla link's files import (using lines) and that no part declares, from which they
// take nothing. Declaring them lets those files compile as they are written.
namespace PrideZa.TeklaShared.Utilities { }
namespace PrideZa.TeklaShared.IdeaToTekla { }
namespace PrideZa.TeklaShared.Messages { }
namespace PrideZa.TeklaShared.TeklaDataProvider { }
namespace PrideZa.TeklaShared.Tools { }
namespace PrideZa.TeklaPluginBase.LicenseModel { }
namespace SyneLin.ModifyConnectionService { }
