/*
 * Adds Email, Firma, Telefon and AuthId to the user model. Each is backed by a private field and
 * written through the inherited Set helper, like the base properties.
 */
namespace CYLATRO.WMS.MobileApp.Model.Benutzer;

public class BenutzerContactDetails : Benutzer
{
    private string _authId;
    private string _email;
    private string _firma;
    private string _telefon;

    public string Email
    {
        get => _email;
        set => Set(ref _email, value);
    }

    public string Firma
    {
        get => _firma;
        set => Set(ref _firma, value);
    }

    public string Telefon
    {
        get => _telefon;
        set => Set(ref _telefon, value);
    }

    public string AuthId
    {
        get => _authId;
        set => Set(ref _authId, value);
    }
}
