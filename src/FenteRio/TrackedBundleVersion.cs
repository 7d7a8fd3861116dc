namespace FenteRio
{
	/// <summary>
	/// The bundle version of this build, sent with the login (_bundle_ver) and compared with the
	/// server's lowest accepted version.
	/// </summary>
	public class TrackedBundleVersion
	{
		public class bundle_version
		{
			public string version;

			public bundle_version(string _version)
			{
				version = _version;
			}
		}

		public bundle_version current = new bundle_version("1.0.0");
	}
}
