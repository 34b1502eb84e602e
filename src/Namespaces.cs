// Namespaces that some files import but take no type from.
namespace Common { }

namespace ZDatabase { }

namespace ObveZa.Basic.Data { }

// Imported inside Cross.Android.Ad (AdDialogController.cs), so it is declared there.
namespace Cross.Android.Ad.Component { }
