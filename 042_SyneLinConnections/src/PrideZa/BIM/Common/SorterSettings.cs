/*
 * Holds tunable settings for a sorter: whether joints are chained, factors for enlarging a joint
 * along and across its member, and a length tolerance. Each setting is a field with a default
 * behind a read-write property. The Multiplier, SearchRecursively and Tolerance members only read
 * those properties, so setting a property also changes its alias. No setter checks its value.
 */
namespace PrideZa.BIM.Common
{
    public class SorterSettings
    {
    	private bool chainNodes = true;

    	private double enlargeNodeXout = 1;

    	private double enlargeNodeXin = 1;

    	/// <summary>
    	/// Only the cross-member factors Y and Z default to 1.1; both along-member factors default
    	/// to 1.
    	/// </summary>
    	private double enlargeNodeY = 1.1;

    	private double enlargeNodeZ = 1.1;

    	private double lengthTolerance = 0.005;

    	public bool ChainNodes
    	{
    		get
    		{
    			return chainNodes;
    		}
    		set
    		{
    			chainNodes = value;
    		}
    	}

    	public double EnlargeNodeXout
    	{
    		get
    		{
    			return enlargeNodeXout;
    		}
    		set
    		{
    			enlargeNodeXout = value;
    		}
    	}

    	public double EnlargeNodeXin
    	{
    		get
    		{
    			return enlargeNodeXin;
    		}
    		set
    		{
    			enlargeNodeXin = value;
    		}
    	}

    	public double EnlargeNodeY
    	{
    		get
    		{
    			return enlargeNodeY;
    		}
    		set
    		{
    			enlargeNodeY = value;
    		}
    	}

    	public double EnlargeNodeZ
    	{
    		get
    		{
    			return enlargeNodeZ;
    		}
    		set
    		{
    			enlargeNodeZ = value;
    		}
    	}

    	public double LengthTolerance
    	{
    		get
    		{
    			return lengthTolerance;
    		}
    		set
    		{
    			lengthTolerance = value;
    		}
    	}

    	/// <summary>
    	/// The sorter's names: Multiplier1 enlarges a joint along the member into it (EnlargeNodeXin),
    	/// Multiplier4 beyond its end (EnlargeNodeXout), Multiplier2 and 3 across it (Y and Z).
    	/// </summary>
    	public double Multiplier1 => EnlargeNodeXin;

    	public double Multiplier2 => EnlargeNodeY;

    	public double Multiplier3 => EnlargeNodeZ;

    	public double Multiplier4 => EnlargeNodeXout;

    	/// <summary>
    	/// Reads ChainNodes, so it is true by default.
    	/// </summary>
    	public bool SearchRecursively => ChainNodes;

    	public double Tolerance => LengthTolerance;
    }
}
