using UnityEngine;
using System;
using System.Collections.Generic;

public partial class GVar
{
	private static GVar instance;

	public static GVar Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GVar();
				instance.LoadCsvAndForceInit(null);
			}
			return instance;
		}
	}

	public static void Clean()
	{
		instance = null;
	}
}
