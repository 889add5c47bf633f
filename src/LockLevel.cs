// The count of worlds and of levels in each: one world, "World1", with Level1.1 to Level1.6.
public class LockLevel
{
    public static int worlds = 1;
    public static int levels = 6;
}
