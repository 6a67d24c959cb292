// Stand-in for GUIAnimator: the game imports the namespace but uses nothing from it.
namespace GUIAnimator { internal class Marker { } }
