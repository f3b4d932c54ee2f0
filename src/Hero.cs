/*
 * A hero as the game keeps it: id, level, name and talents.
 */
using System.Collections.Generic;

public class Hero
{
    public int id;
    public int level;
    public string name;
    public List<int> talents = new List<int>();
}
