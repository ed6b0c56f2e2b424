/*
 * How a locked item is bought: with coins, or by watching a rewarded video.
 */
public enum LockType
{
    Coins,
    Video
}
