// The blog's ratings: the stars (through the star rating plugin's callback) and the like/dislike links post
// JSON to BlogWebService.asmx and show what it answers; the rating details are shown and hidden in place.

function BlogRatingPost(url, data, success) {
    $.ajax({
        type: 'POST',
        url: url,
        data: JSON.stringify(data),
        contentType: 'application/json; charset=utf-8',
        dataType: 'json',
        success: function (msg) {
            if (msg.d.Added) {
                success(msg.d);
            } else {
                alert('You have already rated this post.');
            }
        }
    });
}

// A star's value is "rating:postId:userModuleId:averageLabelId:portalId"; ServiceURL is set by the page.
function StarRatingPost(value) {
    var v = value.split(':');
    BlogRatingPost(ServiceURL, { blogPostID: parseInt(v[1], 10), portalID: parseInt(v[4], 10), userModuleID: parseInt(v[2], 10), rating: parseFloat(v[0]) },
        function (d) { $('#' + v[3]).text(d.Average); });
}

function ThumbRatingPost(postId, portalId, userModuleId, likeLabelId, dislikeLabelId, isLike, url) {
    BlogRatingPost(url, { blogPostID: parseInt(postId, 10), portalID: parseInt(portalId, 10), userModuleID: parseInt(userModuleId, 10), isLike: isLike == '1' },
        function (d) { $('#' + likeLabelId).text(d.Like); $('#' + dislikeLabelId).text(d.Dislike); });
}

// Shows or hides one rating detail grid and hides the other; false keeps the link from posting back.
function ShowHideRatingDetail(showId, hideId, type, linkId, otherLinkId) {
    $('#' + hideId).hide();
    $('#' + showId).toggle();
    return false;
}

$(function () {
    $('input.auto-submit-star').rating({ callback: function (value) { StarRatingPost(value); } });
});
