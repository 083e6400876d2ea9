// Imported by the server callers; nothing in it is used yet.
namespace GALMEZA.Connect.Event
{
}

namespace GALMEZA.Connect.Content
{
}
