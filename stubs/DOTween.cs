// Stand-in for DOTween: the game imports its namespace and calls nothing in it.
namespace DG.Tweening { }
