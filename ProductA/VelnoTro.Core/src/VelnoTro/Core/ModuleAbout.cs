/*
 * Describes a module for display: ModuleAbout keeps a tag and description, both settable later,
 * and an author list fixed at construction, while Person carries a name, organization and image.
 * Person's static properties build a new, fully filled Person on every read. The alias properties
 * forward to those builders, so several names can yield equal but distinct objects.
 */
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;

namespace VelnoTro.Core
{
    /// <summary>
    /// Summary description for IModuleProto.
    /// </summary>
    public class ModuleAbout : IModuleAbout
    {
        /// <summary>
        /// Readonly fixes only the reference; Authors hands out this same array, so callers can
        /// still replace its elements.
        /// </summary>
        private readonly Person[] _persons;

        public string ModuleTag { get; set; }

        public string ModuleDescription { get;set; }

        public Person[] Authors
        {
            get { return _persons; }
        }

        //============ CONSTRUCTORS ============
        #region - constructor
        /// <summary>
        /// Constructor for base class IH.
        /// </summary>
        public ModuleAbout(string tag, string title, params Person[] people) 
        {
            ModuleTag = tag;
            ModuleDescription = title;
            // With no people arguments, the params array is empty rather than null, so Authors is
            // empty. An array passed directly is stored as that same reference.
            _persons = people;
        }
        #endregion
    }

    public class Person : IPerson
    {
        /// <summary>
        /// A person is identified by 
        /// the name, organization he or she is associated, and image.
        /// </summary>
        public string Name { set; get; }

        public string Org { set; get; }

        public System.Drawing.Image Image { set; get; }

        public static Person DorvaliaSolrotra
        {
            get
            {
                // A new instance is built on each read, so two reads of this property never return
                // the same reference.
                Person p = new Person();
                p.Name = "Dorvalia Solrotra";
                p.Org = "TELRALIX";
                p.Image = Properties.Resources.Solrotra;
                return p;
            }
        }

        public static Person MichaelSeldano
        {
            get
            {
                Person p = new Person();
                p.Name = "Michael Seldano";
                p.Org = "TELRALIX";
                p.Image = Properties.Resources.Seldano;
                return p;
            }
        }

        public static Person PriromexJallaro
        {
            get
            {
                Person p = new Person();
                p.Name = "Priromex Jallaro";
                p.Org = "TELRALIX";
                p.Image = Properties.Resources.Jallaro;
                return p;
            }
        }

        // The names the module suppliers use for the same three authors.
        public static Person MichaelLokshin { get { return MichaelSeldano; } }

        /// <summary>
        /// Forwards to the builder above, so it also returns a new object on each read; the last
        /// two aliases share one builder.
        /// </summary>
        public static Person DorvaliaRadyakin { get { return DorvaliaSolrotra; } }

        public static Person ZurabSajaia { get { return PriromexJallaro; } }

        public static Person ZurabJallaro { get { return PriromexJallaro; } }

    }
}
