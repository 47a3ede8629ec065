// Stand-ins for namespaces that the scripts import and never call: Soomla's store and the standard assets'
// cross-platform input. Each holds one empty type so that its using compiles.
namespace Soomla.Store
{
    public static class StoreInventory { }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager { }
}
