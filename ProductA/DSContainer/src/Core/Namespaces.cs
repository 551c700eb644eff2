// Namespaces that the files of this part import; nothing of theirs has been written, so they
// stand here empty and the using lines resolve.
namespace Utils.Messages
{
}

namespace DSContainer.Core.Csv
{
}

namespace DSContainer.Core.Exceptions
{
}

namespace DSContainer.Variables
{
}
