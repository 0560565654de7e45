namespace CyteVia
{
    public static class AgencyAPI
    {
    }
}
