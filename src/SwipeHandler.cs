/*
 * Classifies a swipe from its start and end points. Moves shorter than 50 units are NoSwipe;
 * otherwise the larger axis picks horizontal or vertical, and the sign picks the direction.
 */
using UnityEngine;

public static class SwipeHandler
{
    public enum Swipe { Up, Down, Left, Right, NoSwipe };

    public static Swipe ProcessSwipe(Vector2 swipeStart, Vector2 swipeEnd)
    {
        if (Vector2.Distance(swipeStart, swipeEnd) < 50)
            return Swipe.NoSwipe;
        // Equal movement on both axes falls to the vertical branch.
        if (Mathf.Abs(swipeEnd.x - swipeStart.x) > Mathf.Abs(swipeEnd.y - swipeStart.y)) // Horizontal Swipe
        {
            if (swipeEnd.x > swipeStart.x)
                return Swipe.Right;
            else
                return Swipe.Left;
        }
        else  // Vertical Swipe
        {
            if (swipeEnd.y > swipeStart.y)
                return Swipe.Up;
            else
                return Swipe.Down;
        }
        
    }
}
