/*
 * Holds the name of the HTTP header that carries an internal API key.
 */
namespace DraneTro.Contracts.Common
{
    public static class InternalApiHeaders
    {
        public const string InternalApiKey = "X-Internal-Api-Key";
    }
}
