// Stand-in for LeanTween: LeanTweenType, the easing curves src uses.
public enum LeanTweenType
{
    linear,
    easeInQuart
}
