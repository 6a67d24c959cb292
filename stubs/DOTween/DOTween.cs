// Stand-in for DOTween: the game imports the namespace DG.Tweening but calls nothing from it.
namespace DG.Tweening { internal class Marker { } }
