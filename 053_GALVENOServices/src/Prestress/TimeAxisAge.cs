namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The points of a prestressed member's time axis at which the age of concrete is given.
	/// </summary>
	public enum TimeAxisAge
	{
		/// <summary>The concrete is cast (Ta).</summary>
		Being_Concreted,
		/// <summary>The first step of tensioning (Tg0).</summary>
		Tension_First_Step,
		/// <summary>The second step of tensioning (Tg1).</summary>
		Tension_Second_Step,
		/// <summary>The second prestress is applied (Tq).</summary>
		Second_Prestress_Application,
		/// <summary>The end of the service life (Tinf).</summary>
		End_Of_Service_Life,
		/// <summary>The least age.</summary>
		Min,
		/// <summary>Before stressing.</summary>
		BeforeStressing,
		/// <summary>Before curing.</summary>
		BeforeCuring,
		/// <summary>Release after curing.</summary>
		ReleaseCuring,
		/// <summary>Instantaneous.</summary>
		Instantaneous,
		/// <summary>Service.</summary>
		Service,
		/// <summary>The age of the design beam.</summary>
		DesignBeamAge,
		/// <summary>The age after the tendons are stressed.</summary>
		AfterTendonsAge,
		/// <summary>The age of the bridge in service.</summary>
		ServisBridgeAge,
	}
}
