// Stand-in for the maker's CommonServiceCore library, which no registry serves: parameter types that the
// services only name, so they stay empty. The Security namespace is imported by the service but nothing
// in it is called.
namespace CommonServiceCore.Model.Parameters
{
    public class RegisterRequestModel
    {
    }

    public class TableViewModel
    {
    }
}

namespace CommonServiceCore.Security
{
}
