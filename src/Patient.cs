/*
 * Holds a patient record whose identity is its Id alone. Every constructor generates a fresh Guid
 * Id, so a patient built from another patient's data is a distinct patient. Clone builds a copy
 * through the copy constructor and then puts the source Id back, so the clone counts as the same
 * patient. Equals, GetHashCode and the ==/!= operators all compare only that Id.
 */
using System;
using System.Collections.Generic;

public class Patient
{
    // ATTRIBUTS
    public string Id;
    public UserInformations UserInformations;
    public DateTime? BirthDate;
    public string DoctorIDAttached;
    public List<string> SessionsID;
    public string Pathology;
    public Gender Gender;
    public DateTime? RegistrationDate;
    public string PractionnerIDAttached;
    public string SocSecurityNumber;

    // CONSTRUCTEURS
    public Patient()
    {
        // Format "N" gives 32 hex digits with no hyphens. Unset values become empty strings,
        // UNKNOWN or null dates rather than null references.
        Id = Guid.NewGuid().ToString("N");
        UserInformations = new UserInformations();
        BirthDate = null;
        DoctorIDAttached = "";
        SessionsID = new List<string>();
        Pathology = "";
        Gender = Gender.UNKNOWN;
        RegistrationDate = null;
        PractionnerIDAttached = "";
        SocSecurityNumber = "";
    }

    /// <summary>
    /// Null arguments for UserInformations, the strings and the list are replaced by empty values,
    /// so these fields start non-null. The Id is always generated here and never taken from the
    /// caller.
    /// </summary>
    public Patient(
        UserInformations userInformations,
        DateTime? birthDate = null,
        string doctorIDAttached = null,
        List<string> sessionsID = null,
        string pathology = "",
        Gender gender = Gender.UNKNOWN,
        DateTime? registrationDate = null,
        string practionnerIDAttached = null,
        string socSecurityNumber = ""
    )
    {
        Id = Guid.NewGuid().ToString("N");
        UserInformations = userInformations != null ? userInformations.Clone() : new UserInformations();
        BirthDate = birthDate;
        DoctorIDAttached = doctorIDAttached != null ? doctorIDAttached.Clone() as string : "";
        SessionsID = sessionsID != null ? sessionsID.Clone() as List<string> : new List<string>();
        Pathology = pathology != null ? pathology.Clone() as string : "";
        this.Gender = gender;
        RegistrationDate = registrationDate;
        PractionnerIDAttached = practionnerIDAttached != null ? practionnerIDAttached.Clone() as string : "";
        SocSecurityNumber = socSecurityNumber != null ? socSecurityNumber.Clone() as string : "";
    }

    // COPY CONSTRUCTOR
    public Patient(Patient other)
    {
        // A copy still gets its own new Id, so it is not equal to its source unless Clone
        // overwrites it.
        Id = Guid.NewGuid().ToString("N");
        UserInformations = other.UserInformations != null ? other.UserInformations.Clone() : new UserInformations();
        BirthDate = other.BirthDate;
        DoctorIDAttached = other.DoctorIDAttached != null ? other.DoctorIDAttached.Clone() as string : "";
        SessionsID = other.SessionsID != null ? other.SessionsID.Clone() as List<string> : new List<string>();
        Pathology = other.Pathology != null ? other.Pathology.Clone() as string : "";
        Gender = other.Gender;
        RegistrationDate = other.RegistrationDate;
        PractionnerIDAttached = other.PractionnerIDAttached != null ? other.PractionnerIDAttached.Clone() as string : "";
        SocSecurityNumber = other.SocSecurityNumber != null ? other.SocSecurityNumber.Clone() as string : "";
    }

    public Patient Clone()
    {
        Patient copy = new Patient(this);
        if (copy != null)
        {
            // Putting the source Id back makes the clone compare equal to the original and hash
            // the same.
            copy.Id = Id != null ? Id.Clone() as string : "";
        }
        return copy;
    }

    // EQUALS ET OPERATEURS
    public static bool operator ==(Patient _this, Patient other)
    {
        // `is null` avoids calling this overloaded operator again, which would recurse.
        if (_this is null)
        {
            return other is null;
        }

        return _this.Equals(other);
    }

    public static bool operator !=(Patient _this, Patient other)
    {
        return !(_this == other);
    }

    public override bool Equals(object obj)
    {
        // Because the types must match exactly, a subclass instance never equals a plain Patient,
        // even when the Ids are the same.
        if (obj is null || this.GetType() != obj.GetType())
        {
            return false;
        }

        Patient other = obj as Patient;
        // Two patients with different data but the same Id are equal.
        return Id == other.Id;
    }

    public override int GetHashCode()
    {
        // The hash comes from the same Id that Equals compares, which keeps sets and dictionaries
        // consistent.
        return Id != null ? Id.GetHashCode() : 0;
    }
}
