/*
 * Checks the data rules the scene's jobs rely on, without building a scene: the sums and extremes
 * of PlatformData, and the defaults, copies, clones and equality of Patient and UserInformations.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The rules the jobs rest on: PlatformData's sums, and the patient and contact records.
/// </summary>
public class RecordTests
{
    [Fact]
    public void PlatformDataSumsPairsSidesAndTotalAndFindsExtremes()
    {
        // The sensors hold 1 to 8 in declaration order, so each sum below can be traced by hand.
        PlatformData data = new PlatformData
        {
            weight_Left_FrontLeft = 1, weight_Left_FrontRight = 2, weight_Left_RearLeft = 3, weight_Left_RearRight = 4,
            weight_Right_FrontLeft = 5, weight_Right_FrontRight = 6, weight_Right_RearLeft = 7, weight_Right_RearRight = 8
        };
        // Each pair is front-left plus front-right, or rear-left plus rear-right, of one plate: 1
        // + 2 = 3, 3 + 4 = 7, 5 + 6 = 11, 7 + 8 = 15.
        Assert.Equal(new[] { 3f, 7f, 11f, 15f }, new[] { data.GetLeftFrontWeight(), data.GetLeftRearWeight(), data.GetRightFrontWeight(), data.GetRightRearWeight() });
        // Front adds both plates' front pairs, 3 + 11 = 14, and rear 7 + 15 = 22; left is 3 + 7 =
        // 10, right 11 + 15 = 26, and the total is 36.
        Assert.Equal(new[] { 14f, 22f, 10f, 26f, 36f }, new[] { data.GetFrontWeight(), data.GetRearWeight(), data.GetLeftWeight(), data.GetRightWeight(), data.GetTotalWeight() });
        // Extremes look at single sensors: the largest is 8 overall and 4 on the left plate, and
        // the smallest is 1.
        Assert.Equal(new[] { 8f, 4f, 8f, 1f }, new[] { data.GetMaxWeight(), data.GetMaxLeftWeight(), data.GetMaxRightWeight(), data.GetMinWeight() });
    }

    [Fact]
    public void PatientFillsDefaultsAndTurnsNullArgumentsIntoEmptyValues()
    {
        Patient patient = new Patient();
        // A new patient gets a 32-character Id, an unknown gender and a zip code of -1.
        Assert.Equal(32, patient.Id.Length);
        Assert.Equal(Gender.UNKNOWN, patient.Gender);
        Assert.Equal(-1, patient.UserInformations.ZipCode);

        // Null strings and lists given to the constructor become empty values, and null user
        // information becomes a new object.
        Patient fromNulls = new Patient(null, null, null, null, null, Gender.UNKNOWN, null, null, null);
        Assert.Equal("", fromNulls.DoctorIDAttached);
        Assert.Equal("", fromNulls.Pathology);
        Assert.Equal("", fromNulls.SocSecurityNumber);
        Assert.Empty(fromNulls.SessionsID);
        Assert.NotNull(fromNulls.UserInformations);
    }

    [Fact]
    public void PatientCopyIsAnotherPatientAndCloneIsTheSame()
    {
        Patient patient = new Patient(new UserInformations("Martin"), sessionsID: new List<string> { "s1" });
        Patient copy = new Patient(patient);
        Patient clone = patient.Clone();
        // The copy constructor makes a new Id and so compares unequal; Clone keeps the Id and
        // compares equal, with the same hash.
        Assert.NotEqual(patient.Id, copy.Id);
        Assert.True(patient != copy);
        Assert.Equal(patient.Id, clone.Id);
        Assert.True(patient == clone);
        Assert.Equal(patient.GetHashCode(), clone.GetHashCode());
        Assert.Equal("Martin", clone.UserInformations.LastName);

        // The lists are copies: the clone's sessions are its own.
        clone.SessionsID.Add("s2");
        Assert.Single(patient.SessionsID);
        Assert.False(patient.Equals(null));
        // The operators take null on either side without throwing.
        Assert.True((Patient)null == null);
        Assert.False(null == patient);
    }

    [Fact]
    public void UserInformationsAreEqualByValueAndHashAlike()
    {
        UserInformations user = new UserInformations("Martin", "Léa", null, "Lyon", 69001, "lea@example.org", null);
        // A null address and phone become empty strings, and a zip code left out defaults to -1.
        Assert.Equal("", user.Address);
        Assert.Equal("", user.PhoneNumber);
        Assert.Equal(-1, new UserInformations("Martin").ZipCode);

        UserInformations same = user.Clone();
        Assert.True(user == same);
        Assert.False(user != same);
        Assert.Equal(user.GetHashCode(), same.GetHashCode());
        // Equality goes by value, so changing one field such as the city breaks it.
        same.City = "Paris";
        Assert.True(user != same);

        UserInformations none = null;
        Assert.True(none == null);
        Assert.False(none != null);
        Assert.True(none != user);
        Assert.True(user != none);
    }
}
