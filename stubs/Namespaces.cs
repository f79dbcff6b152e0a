// Stand-ins for namespaces the game only imports (no type from them is used). A namespace is only
// seen from another assembly when it holds a public type, hence one empty marker in each.
namespace FxPro
{
    public static class Imported
    {
    }
}

namespace DrawLine
{
    public static class Imported
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class Imported
    {
    }
}
