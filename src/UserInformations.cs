/// <summary>
/// Holds one person's contact details as public fields and compares them by value. Every
/// constructor turns null strings into "" and leaves the zip code at -1 unless one is given. The
/// copy constructor, and Clone through it, build a new record that is equal but separate. ==, !=
/// and Equals compare all seven fields, and GetHashCode stays consistent with them.
/// </summary>
public class UserInformations
{
    public string LastName;
    public string FirstName;
    public string Address;
    public string City;
    public int ZipCode;
    public string Mail;
    public string PhoneNumber;

    public UserInformations()
    {
        LastName = "";
        FirstName = "";
        Address = "";
        City = "";
        // Matches the zipCode default of the optional constructor, so both constructors give the
        // same empty record.
        ZipCode = -1;
        Mail = "";
        PhoneNumber = "";
    }

    public UserInformations(string lastName, string firstName = "", string address = "", string city = "", int zipCode = -1, string mail = "", string phoneNumber = "")
    {
        // A null argument becomes "", so fields built here are never null.
        LastName = lastName is null ? "" : lastName.Clone() as string;
        FirstName = firstName is null ? "" : firstName.Clone() as string;
        Address = address is null ? "" : address.Clone() as string;
        City = city is null ? "" : city.Clone() as string;
        ZipCode = zipCode;
        Mail = mail is null ? "" : mail.Clone() as string;
        PhoneNumber = phoneNumber is null ? "" : phoneNumber.Clone() as string;
    }

    /// <summary>
    /// other must not be null, since its fields are read without a check.
    /// </summary>
    public UserInformations(UserInformations other)
    {
        LastName = other.LastName is null ? "" : other.LastName.Clone() as string;
        FirstName = other.FirstName is null ? "" : other.FirstName.Clone() as string;
        Address = other.Address is null ? "" : other.Address.Clone() as string;
        City = other.City is null ? "" : other.City.Clone() as string;
        ZipCode = other.ZipCode;
        Mail = other.Mail is null ? "" : other.Mail.Clone() as string;
        PhoneNumber = other.PhoneNumber is null ? "" : other.PhoneNumber.Clone() as string;
    }

    public UserInformations Clone()
    {
        return new UserInformations(this);
    }

    public static bool operator ==(UserInformations _this, UserInformations other)
    {
        // Two nulls are equal, and null never equals a non-null record.
        if (_this is null)
            return other is null;

        // Equals returns false when other is null.
        return _this.Equals(other);
    }

    public static bool operator !=(UserInformations _this, UserInformations other)
    {
        // Gives the same result as !(_this == other).
        return !(_this is null ? other is null : _this == other);
    }

    public override bool Equals(object obj)
    {
        // The exact type check means an instance of a derived class never equals a base instance,
        // even with identical fields.
        if (obj == null || GetType() != obj.GetType())
            return false;

        UserInformations other = obj as UserInformations;

        // String == compares ordinally, so "Paris" and "paris" differ.
        return LastName == other.LastName &&
            FirstName == other.FirstName &&
            Address == other.Address &&
            City == other.City &&
            ZipCode == other.ZipCode &&
            Mail == other.Mail &&
            PhoneNumber == other.PhoneNumber;
    }

    public override int GetHashCode()
    {
        // XOR-combines the fields Equals compares, so equal records hash alike; a null field counts
        // as 0, as Equals accepts it.
        return (LastName?.GetHashCode() ?? 0) ^ (FirstName?.GetHashCode() ?? 0) ^ (Address?.GetHashCode() ?? 0) ^ (City?.GetHashCode() ?? 0) ^ ZipCode.GetHashCode() ^ (Mail?.GetHashCode() ?? 0) ^ (PhoneNumber?.GetHashCode() ?? 0);
    }
}
