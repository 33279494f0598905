/*
 * Stand-in for the hidden string table that FileStore and ServiceHelpers read their strings from.
 * The real table is not part of these sources and is not decoded here: each method returns a
 * placeholder made from the id, so the code around it runs, while paths, URLs and queries built
 * from these strings stay placeholders.
 */
public static class StringTable
{
    public static string bp(int id)
    {
        return "bp" + id;
    }

    public static string Get(int id)
    {
        return bp(id);
    }

    public static string gl(int id)
    {
        return "gl" + id;
    }
}
