// Stand-in for the BayatGames.SaveGameFree plug-in: only a using names it.
namespace BayatGames.SaveGameFree { }
