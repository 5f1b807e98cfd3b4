// Stand-in: RimWorld.Planet, which the mod imports.
namespace RimWorld.Planet;

/// <summary>
/// Empty here, unlike RimWorld's WorldObject, which has members and behaviour.
/// </summary>
class WorldObject { }
