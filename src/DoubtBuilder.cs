/*
 * Supplies the site's loading indicator: one ShortLoadingBuildHelper panel builder, created at
 * type initialisation and returned on every access.
 */
using LANNEZO.Core;
using UnityEngine;

public class DoubtBuilder : AbstractVFSiteBuilder {
	private static readonly IVFPanelBuilder _LoadingIndicator = ShortLoadingBuildHelper.CreatePanelBuilder();
	
	public override IVFPanelBuilder LoadingIndicator { get { return _LoadingIndicator; } }
}
