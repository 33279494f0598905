namespace Utility.Model
{
    /// <summary>
    /// A model shown in lists by its name.
    /// </summary>
    public class IDModel : ModelBase
    {
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
