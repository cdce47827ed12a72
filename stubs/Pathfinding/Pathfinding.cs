// Stand-in for the A* Pathfinding Project (Pathfinding), not the real library: the game's files
// import the namespace and use nothing from it.
namespace Pathfinding
{
}
