namespace VelnoTro.Modules.FSSM
{
    /// <summary>
    /// A country of the reference list with its numeric code; the list shows its name.
    /// </summary>
    public class CodedCountry
    {
        public CodedCountry(int code, string name)
        {
            Code = code;
            Name = name;
        }

        public int Code { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
