/*
 * Build environment described by a URL string and an environment name.
 */
namespace NORLAVEX.Build.Environment
{
    public interface IEnvironment
    {
        string Url { get; }

        string EnvironmentName { get; }
    }
}
