/*
 * User model with Name and LoginName, both written through the inherited Set helper, plus a
 * combined display text.
 */
namespace CYLATRO.WMS.MobileApp.Model.Benutzer;

public class Benutzer : KeyObject
{
    private string _name;
    private string _loginName;

    public string Name
    {
        get => _name;
        set => Set(ref _name, value);
    }

    public string LoginName
    {
        get => _loginName;
        set => Set(ref _loginName, value);
    }

    /// <summary>
    /// Joins both names, e.g. LoginName "abc" and Name "Xyz" give "abc - Xyz"; a null part becomes
    /// empty text.
    /// </summary>
    public override string ToString()
    {
        return $"{LoginName} - {Name}";
    }
}
