/*
 * Stands in for the jQuery Star Rating plugin (jquery.rating.js, fyneworks.com), which no package registry
 * serves. It does what the blog's markup and Rating.js use: $('input.auto-submit-star').rating({ callback: fn })
 * turns each group of radio inputs (one name) into clickable stars; {split:N} in an input's class, read through
 * jquery.metadata, makes each input 1/N of a star (split:2: half stars); the checked input marks the stars up to
 * it; a click checks that input, marks the stars and calls callback.call(input, input.value, link).
 */
(function ($) {
    var size = 16;

    function paint(stars, upTo) {
        $.each(stars, function (i, star) {
            star.toggleClass('star-rating-on', i <= upTo).children('a').css('color', i <= upTo ? '#f5a623' : '#ccc');
        });
    }

    $.fn.rating = function (options) {
        var settings = $.extend({}, options);
        var groups = {};
        var names = [];
        this.filter('input[type=radio]').each(function () {
            if ($(this).data('rating')) {
                return;
            }
            $(this).data('rating', true);
            if (!groups[this.name]) {
                groups[this.name] = [];
                names.push(this.name);
            }
            groups[this.name].push(this);
        });
        $.each(names, function (n, name) {
            var inputs = groups[name];
            var stars = [];
            var checked = -1;
            var control = $('<span class="star-rating-control"></span>').insertBefore(inputs[0]);
            $.each(inputs, function (i, input) {
                var split = ($.metadata ? $(input).metadata() : {}).split || settings.split || 1;
                var width = size / split;
                var star = $('<span class="star-rating"><a></a></span>').attr('title', input.title || input.value)
                    .css({ display: 'inline-block', overflow: 'hidden', width: width + 'px', cursor: 'pointer' });
                star.children('a').text('\u2605').css({ display: 'block', width: size + 'px', marginLeft: -(i % split) * width + 'px',
                    fontSize: size + 'px', lineHeight: size + 'px', textDecoration: 'none' });
                control.append(star);
                stars.push(star);
                if (input.checked) {
                    checked = i;
                }
                star.hover(function () { paint(stars, i); }, function () { paint(stars, checked); });
                star.click(function () {
                    input.checked = true;
                    checked = i;
                    paint(stars, checked);
                    if (settings.callback) {
                        settings.callback.call(input, input.value, star.children('a')[0]);
                    }
                    return false;
                });
                $(input).hide();
            });
            paint(stars, checked);
        });
        return this;
    };
})(jQuery);
