// Stand-in for GameDataEditor: the game imports the namespace but uses nothing from it.
namespace GameDataEditor { internal class Marker { } }
