/*
 * Gives connector routing its obstacles: the BM elements on the owning variant's active layer,
 * filtered down to the visible ones only when there are more than the avoided-obstacle limit.
 */
using System;
using System.Linq;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.Collections;
using BuildingModeller;

public class BMRoutingManager : NRoutingManager
{
    /// <summary>
    /// Constructor
    /// </summary>
    public BMRoutingManager()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="source"></param>
    public BMRoutingManager(NRoutingManager source)
        : base(source)
    {
    }

    /// <summary>
    /// Gets the elements to avoid while routing
    /// </summary>
    /// <returns></returns>
    protected override NNodeList GetAllObstacles()
    {
        // Requires the owner element to be a BMVariant; with any other owner, the cast yields null
        // and this line throws.
        NNodeList obstacles = (this.OwnerElement as BMVariant).ActiveLayer.Children(BMFilters.FilterBMElement);
        NNodeList allObstacles = new NNodeList();
        // For example, with a limit of 30, 25 elements are all returned, hidden ones included,
        // while 40 are reduced to the visible ones.
        if (obstacles.Count <= MaxAvoidedMeshObstacles)
        {
            return obstacles;
        }

        foreach (BMElement obstacle in obstacles)
        {
            if (obstacle.Visible)
            {
                allObstacles.Add(obstacle);
            }
        }
        return allObstacles;
    }
}
