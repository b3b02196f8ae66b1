using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;
using System.Globalization;
using System.IO;
using Ralralin;
using Microsoft.EntityFrameworkCore;


namespace Ralralin.DB
{
    /// <summary>
    /// Referent : une personne qui certifie informations d'autres personnes. En general, les referents sont
    /// des professionels controlant des personnes dans leur domaine professionel.
    /// Ceci est un table en BD (donc identifie par un Id), qui rassemble les autres informations d'une personne
    /// plus les informations specifiques a sa supervision
    /// </summary>
    public class Referent
    {
        #region Constructors
        /// <summary>
        /// Cree un referent avec son prenom et son nom de famille. Les autres informations sont a editer apres
        /// avec les setters
        /// </summary>
        /// <param name="firstname">prenom</param>
        /// <param name="lastname">nom de famille</param>
        public Referent(string firstname, string lastname)
        {
            // Name fields live on the associated Person, so a new one is made first.
            Person = new Person();
            FirstName = firstname;
            LastName = lastname;
        }

        /// <summary>
        /// Cree un referent en definissant plus d'informations que le constructeur precedent. 
        /// </summary>
        /// <param name="firstname">prenom</param>
        /// <param name="lastname">nom de famille</param>
        /// <param name="portrait">portrait transformé en tableau de bytes</param>
        /// <param name="comment">un commentaire libre</param>
        public Referent(string firstname, string lastname, byte[] portrait, string comment)
        {
            // Every setter here forwards to Person, so a new one is made first.
            Person = new Person();
            FirstName = firstname;
            LastName = lastname;
            Comment = comment;
            Portrait = portrait;
        }

        /// <summary>
        /// Cree un referent en definissant plus d'informations que les deux constructeurs precedents. 
        /// </summary>
        /// <param name="firstname">prenom</param>
        /// <param name="lastname">nom de famille</param>
        /// <param name="profession">profession exercee par la personne</param>
        /// <param name="portrait">portrait transforme tableau de bytes</param>
        /// <param name="comment">un commentaire libre</param>
        public Referent(string firstname, string lastname, string profession, byte[] portrait, string comment)
        {
            // The profession argument is not stored; only names, portrait and comment reach the
            // new Person, and Profession stays as it was.
            Person = new Person();
            FirstName = firstname;
            LastName = lastname;
            Portrait = portrait;
            Comment = comment;
        }

        /// <summary>
        /// Permet de remplir une chaine de caractere avec les informations de la personne
        /// quand on en a besoin chez le controller par exemple
        /// </summary>
        /// <returns>chaine de caractere avec toutes les informations remplies</returns>
        [NotMapped]
        public string SearchString
        {
            get
            {
                // Fields are joined with commas in a fixed order, and null fields are skipped
                // rather than left empty, so the position of a value shifts with what is filled
                // in.
                string str = LastName + "," +
                             FirstName;


                if (Phone != null)
                    str += "," + Phone;
                if (Mail != null)
                    str += "," + Mail;
                // Organization and Profession contribute only their Name; a linked object whose
                // Name is null still adds a lone comma.
                if (Organization != null)
                    str += "," + Organization.OrganizationId;
                if (Profession != null)
                    str += "," + Profession.ProfessionId;
                if (Comment != null)
                    str += "," + Comment;

                // Lower-casing uses the invariant culture, so the result does not depend on the
                // machine's language settings when compared with a lower-cased query.
                return str.ToLower(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Same text as FirstNameLastName, for example "Anne Martin" for first name Anne and last
        /// name Martin.
        /// </summary>
        [NotMapped]
        public string FullName => FirstNameLastName;


        /// <summary>
        /// Example: "Martin, Anne", with a comma and a space, unlike SearchString which uses a bare
        /// comma.
        /// </summary>
        [NotMapped]
        public string LastNameFirstName => LastName + ", " + FirstName;

        [NotMapped]
        public string FirstNameLastName => FirstName + " " + LastName;

        /// <summary>
        /// Le prenom de la personne. 
        /// </summary>
        [NotMapped]
        public string FirstName
        {
            // Reads through Person with no null check, so it throws when no Person is loaded or
            // attached.
            get => Person.FirstName;
            set => Person.FirstName = value;
        }

        /// <summary>
        /// Le nom de famille de la personne. 
        /// </summary>
        [NotMapped]
        public string LastName
        {
            get => Person.LastName;
            set => Person.LastName = value;
        }

        /// <summary>
        /// Commentaire libre sur la personne. Utilise souvent pour marquer les oublis ou incertitudes 
        /// concernant une donnee (d'ou le nom de "referent")
        /// </summary>
        [NotMapped]
        public string Comment
        {
            get => Person.Comment;
            set => Person.Comment = value;
        }

        /// <summary>
        /// Portrait de la personne en tableau de bytes, si on le souhaite par exemple de l'afficher sur l'interface Turbo 
        /// de demarrage d'une acquisition. Ce portrait n'est pas important dans les donnees de
        /// recherche...mais pratique pour se retrouver de facon visuelle dans Turbo
        /// </summary>
        [NotMapped]
        public byte[] Portrait
        {
            // The byte array is handed through as the same reference, not a copy, so later changes
            // to the array are seen by Person.
            get => Person.Portrait;
            set => Person.Portrait = value;
        }

        /// <summary>
        /// portrait ou image de la personne en tant qu'image System.Drawing.Image
        /// </summary>
        [NotMapped]
        public Image PortraitToDisplay
        {
            get
            {
                // A null portrait gives null instead of an exception from MemoryStream.
                if (Portrait == null)
                    return null;
                /* si par malheur ces lignes etaient modifiees, previligier l'acces via PortraitToDisplay car 
                 * il y un test en plus permettant d'eviter les problemes
                 */
                var ms = new MemoryStream(Portrait);
                // The stream is not disposed because System.Drawing requires the stream to stay
                // open for the whole lifetime of an Image built with FromStream.
                return Image.FromStream(ms);
            }
        }


        /// <summary>
        /// Met un portrait dans la table de la personne. Premier choix dans l'application Movia normalement car
        /// on lit le portrait dans un fichier -- mais pour des utilisations annexes on peut preferer un deuxieme
        /// accesseur /setter (voir ci-dessous)
        /// </summary>
        /// <param name="pictFileName">nom du fichier a lire (jpeg, png ?)</param>
        public void SetPortrait(string pictFileName)
        {
            // Stores the file bytes exactly as read, with no check of the format; a non-image file
            // only fails later in PortraitToDisplay.
            Portrait = File.ReadAllBytes(pictFileName); ;
        }

        /// <summary>
        /// recupere le portrait sous forme d'image (System.Drawing.Image)
        /// </summary>
        /// <returns>le portrait, ou null s'il n'y en a pas</returns>
        public Image GetPortrait()
        {
            if (Portrait == null)
                return null;
            // The null test above is repeated in PortraitToDisplay, so both paths give null for a
            // missing portrait.
            return PortraitToDisplay;
        }

        /// <summary>
        /// Copie les informations d'un Referent dans un autre. Assez pratique car evite des oublis 
        /// dans les set
        /// </summary>
        /// <param name="person">le referent a copier</param>
        public void Copy(Referent person)
        {

            // Names, comment and portrait are written through this referent's Person, which must
            // exist; the source's Person is read the same way.
            FirstName = person.FirstName;
            LastName = person.LastName;
            Comment = person.Comment;
            Portrait = person.Portrait;
            Phone = person.Phone;
            Mail = person.Mail;
            // Organization and Profession are shared references to the same entities, not
            // duplicated ones.
            Organization = person.Organization;
            Profession = person.Profession;
        }

        #endregion  // Constructors

        #region Database stuff

        /// <summary>
        /// Cas standard ou le referent n'a pas de profession attachee. Peut-etre utilise pour creer des nouveaux 
        /// referents pour lesquels on renseignera l'organisation et la profession plus tard
        /// </summary>
        protected Referent()
        {
            // The parameterless constructor is protected, for Entity Framework materialization and
            // for CreateReferentUnsafe.
            Profession = null;
        }

        /// <summary>
        /// Cree un referent sans passer de parametres....en evitant quand meme les problemes de 
        /// constructeurs differents accedes par le RunTime
        /// </summary>
        /// <returns>un nouveau Referent</returns>
        public static Referent CreateReferentUnsafe()
        {
            // Gives code outside the class a way to reach the protected constructor without going
            // through the public overloads.
            return new Referent();
        }

        /// <summary>
        /// Cree un nouveau referent en precisant son organisation et sa profession. Il n'y a pas 
        /// de portrait (disponible ou meme peut-etre pas utile)
        /// </summary>
        /// <param name="organization">objet Organization correspondant</param>
        /// <param name="profession">objet Profession correspondant</param>
        public Referent(Organization organization, Profession profession)
        {
            Organization = organization;
            Profession = profession;

        }

        /// <summary>
        /// Permet de prendre en compte un nouveau referent dans la base de donnees
        /// </summary>
        /// <param name="organization">objet Organization correspondant referente</param>
        /// <param name="profession">objet Profession correspondante</param>
        /// <returns>le referent cree dans la base</returns>
        public static Referent Create(Organization organization, Profession profession)
        {
            var referent = CreateReferentUnsafe();
            referent.Organization = organization;
            referent.Profession = profession;
            // Only adds the entity to the context; nothing reaches the database until SaveChanges
            // is called elsewhere.
            RalralinDB.db.Referent.Add(referent);
            return referent;
        }

        /// <summary>
        /// Cle primaire du referent dans la base de donnees
        /// </summary>
        [Required]
        [Key]
        public int ReferentId { get; protected set; }
        /// <summary>
        /// numero de telephone du referent
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// When the referent's record was last written (UTC).
        /// </summary>
        public DateTime? MetadataTimeUTC { get; set; }
        /// <summary>
        /// adresse mail du referent
        /// </summary>
        public string Mail { get; set; }

        /// <summary>
        /// organisation dont le referent fait partie
        /// </summary>
        public virtual Organization Organization
        {
            get;
            set;
        }

        /// <summary>
        /// personne associée au referent
        /// </summary>
        public virtual Person Person
        {
            get;
            set;
        }

        /// <summary>
        /// profession du referent
        /// </summary>
        public virtual Profession Profession
        {
            get;
            set;
        }

        #endregion  // Database stuff
    }
}
