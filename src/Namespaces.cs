// Game namespaces that src imports but uses no type from.
namespace Data.PlayerPref { }
namespace ShopGame.Scripts { }
